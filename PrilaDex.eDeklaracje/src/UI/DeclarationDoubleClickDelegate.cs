/*
 * Handler signature that passes the sender and the double-clicked IDeclaration.
 */
namespace PrilaDex.eDeklaracje.UI
{	
	public delegate void DeclarationDoubleClickDelegate	(object sender, IDeclaration declaration);
}
