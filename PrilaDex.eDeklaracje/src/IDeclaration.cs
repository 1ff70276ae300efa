using System;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Service.Main;
using PrilaDex.EDK.Service.File;
using PrilaDex.EDK.Service.Send;
using PrilaDex.EDK.Service.Signature;
using PrilaDex.EDK.Activation;

namespace PrilaDex.eDeklaracje
{
	/// <summary>
	/// Podstawowy interfejs deklaracji eDeklaracje.
	/// </summary>
	public interface IDeclaration
	{
		/// <summary>
		/// Unikalny identyfikator deklaracji.
		/// </summary>
		Guid							Id						{ get; }
		
		/// <summary>
		/// Nazwa deklaracji.
		/// </summary>
		string							Name					{ get; }
	
		/// <summary>
		/// Nazwa repozytorium do którego należy deklaracja.
		/// </summary>
		string							Repository				{ get; }
		
		/// <summary>
		/// Nazwa modułu do którego należy deklaracja.
		/// </summary>
		string							Module					{ get; }
		
		/// <summary>
		/// Kod deklaraji (wzoru).
		/// </summary>
		string							Code					{ get; }

		/// <summary>
		/// Wersja wzoru deklaracji.
		/// </summary>
		int								Version					{ get; }

		/// <summary>
		/// Cel złożenia (bramka dla której deklaracja jest wypełniana).
		/// </summary>
		int								SubmittingPurpose		{ get; }

		/// <summary>
		/// Numer Urzędu Skarbowego.
		/// </summary>
		string							TaxOfficeId				{ get; }
		
		/// <summary>
		/// Rok, którego dotyczy deklaracja.
		/// </summary>
		int?							ReportYear				{ get; }

		/// <summary>
		/// Okres raportowania.
		/// </summary>
		Months							ReportPeriod			{ get; }

		/// <summary>
		/// Data początkowa za okres, którego dotyczy deklaracja.
		/// </summary>
		DateTime?						ForPeriodFrom			{ get; }

		/// <summary>
		/// Data końcowa za okres, którego dotyczy deklaracja.
		/// </summary>
		DateTime?						ForPeriodTo				{ get; }

		/// <summary>
		/// Okres, którego dotyczy deklaracja, w postaci tekstowej.
		/// </summary>
		string							ForPeriodString			{ get; }
		
		/// <summary>
		/// Dane płatnika (podmiotu raportującego).
		/// </summary>
		ITaxPayer						TaxRemitter				{ get; }
		
		/// <summary>
		/// Dane podatnika.
		/// </summary>
		ITaxPayer						TaxPayer				{ get; }

		/// <summary>
		/// Data utworzenia deklaracji.
		/// </summary>
		DateTime?						CreatedTime				{ get; }
		
		/// <summary>
		/// Certyfikat którym podpisana jest deklaracja.
		/// </summary>
		X509Certificate2				Certificate				{ get; }
		
		/// <summary>
		/// Numer referencyjny wysyłki.
		/// </summary>
		string							ReferenceNumber			{ get; }
		
		/// <summary>
		/// Data wysłania deklaracji.
		/// </summary>
		DateTime?						SentTime				{ get; }
		
		/// <summary>
		/// Czas oczekiwania na odpowiedź od bramki.
		/// </summary>
		TimeSpan?						ResponseTime			{ get; }
		
		/// <summary>
		/// Ostatni znany status deklaracji zwrócony przez bramkę.
		/// </summary>
		int								StatusCode				{ get; }
		
		/// <summary>
		/// Znany opis statusu deklaracji zwrócony przez bramkę.
		/// </summary>
		string							StatusDescription		{ get; }
		
		/// <summary>
		/// Bramka, dla której utworzony był status deklaracji.
		/// </summary>
		int								StatusGate				{ get; }
		
		/// <summary>
		/// Ostatnia znana data przyjęcia/odrzucenia deklaracji.
		/// </summary>
		DateTime?						CutOffDate				{ get; }
		
		/// <summary>
		/// Wynik wewnętrznej walidacji złożonej deklaracji.
		/// </summary>
		bool?							Valid					{ get; }		
		
		/// <summary>
		/// Definiuje czy deklaracja jest podpisana.
		/// </summary>
		bool							Signed					{ get; }
		
		/// <summary>
		/// Definiuje czy deklaracja jest wysłana.
		/// </summary>
		bool							Sent					{ get; }
		
		/// <summary>
		/// Definiuje czy deklaracja jest potwierdzona.
		/// </summary>
		bool							Confirmed				{ get; }

		/// <summary>
		/// Funkcja zwraca informacje o deklaracji przechowywanej w pliku o nazwie przekazanej
		/// jako parametr oraz o obiekcie IDeclaration powiązanym z deklaracją przechowywaną w pliku.
		/// </summary>
		/// <param name="declarationName">Pełna ścieżka do pliku zawierającego deklarację (bez rozszerzenia).</param>
		/// <param name="repository">Nazwa repozytorium.</param>
		/// <param name="module">Nazwa modułu.</param>
		IResult							GetInfo					(string declarationName, string repository, string module);
		
		/// <summary>
		/// Funkcja zwraca informacje o deklaracji przechowywanej w pliku o nazwie przekazanej
		/// jako parametr oraz o obiekcie IDeclaration powiązanym z deklaracją przechowywaną w pliku.
		/// </summary>
		/// <param name="declarationId">identyfikator deklaracji do załadowania.</param>
		IResult							GetInfo					(Guid declarationId);
			
		/// <summary>
		/// Funkcja aktualizuje informacje o deklaracji (gromadzone w tzw. statusie deklaracji).
		/// </summary>
		IResult							Update					();

		/// <summary>
		/// Funkcja waliduje deklarację.
		/// </summary>
		IResult							Validate				();

		/// <summary>
		/// Metoda pobiera zawartość deklaracji.
		/// </summary>
		/// <param name="declaration">Deklaracja (ZDeklaracja.xml)</param>
		IResult							GetDeclaration			(out string declaration);
		
		/// <summary>
		/// Metoda pobiera zawartość UPO dla deklaracji.
		/// </summary>
		/// <param name="upo">Status deklaracji (SDeklaracja.xml.upo)</param>
		IResult							GetUPO					(out string upo);

		/// <summary>
		/// Metoda pobiera informacje o certyfikacie którym podpisywana jest deklaracja.
		/// </summary>
		/// <param name="certficate">Struktura certyfikatu (.cer)</param>
		IResult							GetCertificate			(out X509Certificate2 certficate);
		
		/// <summary>
		/// Metoda pobiera szczegóły autoryzacji.
		/// </summary>
		/// <param name="autorizationData">Dane autoryzacji (certyfikat, PIN).</param>
		IResult							GetAutorizationData		(out SAutorizationData autorizationData);
		
		/// <summary>
		/// Metoda podpisuje deklarację.
		/// </summary>
		/// <param name="certificate">Certyfikat.</param>
		IResult							SignDeclaration			(X509Certificate2 certificate);

		/// <summary>
		/// Metoda podpisuje deklarację.
		/// </summary>
		/// <param name="autorizationData">Dane autoryzacji (certyfikat, PIN).</param>
		IResult							SignDeclaration			(SAutorizationData autorizationData);

		/// <summary>
		/// Metoda wysyła deklarację.
		/// </summary>
		IResult							SendDeclaration			();
		
		/// <summary>
		/// Metoda pobieranie informacji o przetworzeniu deklaracji.
		/// </summary>
		IResult							ConfirmDeclaration		();
		
		/// <summary>
		/// Metoda usuwa deklarację z wskazanego repozytorium i modułu
		/// </summary>
		IResult							RemoveDeclaration		();
	}
}
