/*
 * Holds the declarations folder, the archival folders, the gate, the verification type and an int
 * signing option; Save stores them and returns a bool.
 */
using System.Collections.Generic;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.EDK.Service.Send;

namespace PrilaDex.eDeklaracje
{
	public interface IDeclarationsSettings
	{
		string								DeclarationsPath					{ get; set;}
		List<ArchivalPath>					DeclarationsPathArchivalList		{ get; set;}

		GateType							Gate								{ get; set;}
		VerificationType					Verification						{ get; set;}
		int									DontShowDeclarationsAtSigning		{ get; set;}

		bool								Save								();
	}
}
