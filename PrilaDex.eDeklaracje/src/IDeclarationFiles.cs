using PrilaDex.EDK.Definition;

namespace PrilaDex.eDeklaracje
{
	/// <summary>
	/// Wewnętrzny interfejs do operowania na obiektach IDeclaration.
	/// </summary>
	public interface IDeclarationFiles
	{
		/// <summary>
		/// Folder główny deklaracji.
		/// </summary>
		string							DeclarationFolder		{ get; }
		
		/// <summary>
		/// Folder deklaracji modułu deklaracji z bramek.
		/// </summary>
		string							DeclarationGateFolder	{ get; }
		
		/// <summary>
		/// Nazwa repozytorium, do którego należy deklaracja.
		/// </summary>
		string							Repository				{ get; }

		/// <summary>
		/// Nazwa modułu, do którego należy deklaracja.
		/// </summary>
		string							Module					{ get; }

		/// <summary>
		/// Nazwa plikowa deklaracji.
		/// </summary>
		string							DeclarationName			{ get; }

		/// <summary>
		/// Nazwa pliku deklaracji (bez ścieżki, z rozszerzeniem).
		/// </summary>
		string							DeclarationFileName		{ get; }

		/// <summary>
		/// Nazwa pliku deklaracji.
		/// </summary>
		string							DeclarationPath			{ get; }

		/// <summary>
		/// Nazwa pliku deklaracji podpisanej.
		/// </summary>
		string							SignedPath				{ get; }

		/// <summary>
		/// Nazwa pliku deklaracji wysłanej.
		/// </summary>
		string							SentPath				{ get; }
		
		/// <summary>
		/// Nazwa pliku statusu deklaracji.
		/// </summary>
		string							StatusPath				{ get; }
		
		/// <summary>
		/// Nazwa pliku pliku UPO do deklaracji.
		/// </summary>
		string							UpoPath					{ get; }

		/// <summary>
		/// Overload taking a path to the declaration file; on success the path properties above
		/// describe the files that belong to that declaration.
		/// </summary>
		IResult							GetFilesInfo			(string declarationPath);
		/// <summary>
		/// Overload that locates the declaration by file name within the given repository and
		/// module, as IDeclaration.GetInfo does, instead of by a full path.
		/// </summary>
		IResult							GetFilesInfo			(string declarationName, string repository, string module);
	}
}
