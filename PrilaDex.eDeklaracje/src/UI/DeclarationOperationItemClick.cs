/*
 * Handler signature that passes the sender and the chosen DeclarationOperationType.
 */
namespace PrilaDex.eDeklaracje.UI
{	
	public delegate void DeclarationOperationItemClick(object sender, DeclarationOperationType operation);
}
