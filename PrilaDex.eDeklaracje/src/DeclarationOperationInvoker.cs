/*
 * Runs one operation (validate, sign, send, confirm or delete) over a set of declarations with the
 * user in the loop, under a wait cursor on the owner window. Setup depends on the operation:
 * signing loads settings and obtains either a qualified certificate or authorisation data, sending
 * and confirming select the gate, and deleting asks for confirmation. The declarations are then
 * handled in order, each result added to one combined IResult, and with several declarations a
 * failure offers to continue or abort. For multi-declaration runs the three events report progress
 * and can cancel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using PrilaDex.EDK.Service.File;
using PrilaDex.EDK.Service.Main;
using PrilaDex.EDK.Service.Send;
using PrilaDex.EDK.Service.Signature;
using PrilaDex.EDK.Definition;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Helpers;
using PrilaDex.eDeklaracje.UI;

namespace PrilaDex.eDeklaracje
{
	public class DeclarationOperationInvoker
	{
		/// <summary>
		/// BeginAction fires once before processing, ActionProgress before each declaration with a
		/// 1-based count, EndAction once with the elapsed time; all three fire only when more than
		/// one declaration is passed, and setting Cancel in the first two ends the run.
		/// </summary>
		public event ProgressActionEventHandler BeginAction;
		public event ProgressActionEventHandler ActionProgress;
		public event ProgressActionEventHandler EndAction;

		/// <summary>
		/// Returns the combined result; an early return after a declined prompt, a cancelled event
		/// or missing credentials leaves it without per-declaration entries. deletedDeclarations is
		/// null unless a removal succeeded, and is filled in the finally block, so removals before
		/// an abort or exception are still reported.
		/// </summary>
		public IResult DoDeclarationOperation(IWin32Window owner, DeclarationOperationType operation, IDeclaration[] declarations, out IDeclaration[] deletedDeclarations)
		{
			deletedDeclarations = null;
			using (SetCursorScope cursor = new SetCursorScope(owner))
			{
				string operationStr = null;
				switch (operation)
				{
					case DeclarationOperationType.Validate: operationStr = DeclarationOperationsRes.ValidateDescription; break;
					case DeclarationOperationType.Sign: operationStr = DeclarationOperationsRes.SignDescription; break;
					case DeclarationOperationType.Send: operationStr = DeclarationOperationsRes.SendDescription; break;
					case DeclarationOperationType.Confirm: operationStr = DeclarationOperationsRes.ConfirmDescription; break;
					case DeclarationOperationType.Delete: operationStr = DeclarationOperationsRes.DeleteDescription; break;
				}

				// For an operation outside the five listed the description stays null.
				IResult res = new SResult(operationStr);
				if (declarations == null || declarations.Length == 0) return res;
				// A single declaration gets no progress events and prompts that name it.
				bool single = declarations.Length == 1;

				List<IDeclaration> deletedDeclarationList = new List<IDeclaration>();

				// Set before the try so finally can compute a duration even when setup throws; it
				// is set again after setup, so the reported time leaves out prompts and credential
				// lookup.
				DateTime dtStart = DateTime.Now;
				try
				{
					ICert cert = null;
					SAutorizationData autorizationData = null;
					VerificationType verificationType = 0;
					switch (operation)
					{
						case DeclarationOperationType.Sign:
							IDeclarationsSettings settings = DeclarationsSettings.Load();
							// Settings that are missing or lack a path, gate or verification type
							// are replaced by saved defaults; if the defaults still have no
							// verification type the run aborts with
							// VerificationTypeNotSetException, which the catch below shows.
							if (settings == null || string.IsNullOrEmpty(settings.DeclarationsPath) ||
								settings.Gate == GateType.GateUndefined || settings.Verification == VerificationType.Unknown)
							{
								settings = DeclarationsSettings.GetDefaultSettings(true);
								settings.Save();
							}
							if (settings.Verification == VerificationType.Unknown)
								throw new VerificationTypeNotSetException();

							eSignature.ClearShowDeclarationEvent();
							// With DontShowDeclarationsAtSigning positive, the callback reports
							// each document as seen without showing it and the user is asked once
							// below, default No; otherwise ShowDeclarationDefault presents each
							// document during signing.
							if (settings.DontShowDeclarationsAtSigning > 0)
								eSignature.ShowDeclaration += new ShowSigningDeclaration(eSignature_ConfirmDeclarationSeen);
							else
								eSignature.ShowDeclaration += new ShowSigningDeclaration(eSignature_ShowDeclaration);

							if (settings.DontShowDeclarationsAtSigning > 0)
							{
								if (MessageBox.Show(owner, 
									(single ? string.Format(Properties.Resources.SignDeclarationWithoutPresenting, declarations[0].Name)
									: Properties.Resources.SignDeclarationsWithoutPresenting), 
									operationStr, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
									return res;
							}

							if (settings.Verification == VerificationType.QualifiedCertificate)
							{
								//Wyszukiwanie certyfikatu
								Result.Verify(EDKService.GetCertificate(out cert));

								// A certificate that is not properly set ends the run without
								// signing.
								if (!cert.IsProperlySet) return res;
								verificationType = VerificationType.QualifiedCertificate;
							}
							else
							{
								// Signing with authorisation data needs all declarations in one
								// repository, compared case-insensitively, because one set of that
								// data is read from the repository's folder below; the empty start
								// lets the first declaration set it.
								string repository = string.Empty;
								foreach (IDeclaration d in declarations)
								{
									if (!string.IsNullOrEmpty(repository) &&
										string.Compare(d.Repository, repository, true) != 0)
										throw new DeclarationsForDifferentCompaniesException();
									repository = d.Repository;

									// Only the listed form codes, each with or without its hyphen
									// and compared case-sensitively, may be signed this way; any
									// other code, e.g. CIT-8, aborts the whole run.
									if (d.Code != "PIT-11" && d.Code != "PIT11" &&
										d.Code != "PIT-16" && d.Code != "PIT16" &&
										d.Code != "PIT-16A" && d.Code != "PIT16A" &&
										d.Code != "PIT-16Z" && d.Code != "PIT16Z" &&
										d.Code != "PIT-19A" && d.Code != "PIT19A" &&
										d.Code != "PIT-28" && d.Code != "PIT28" && d.Code != "PIT-28S" && d.Code != "PIT28S" &&
										d.Code != "PIT-36" && d.Code != "PIT36" && d.Code != "PIT-36S" && d.Code != "PIT36S" &&
										d.Code != "PIT-36L" && d.Code != "PIT36L" && d.Code != "PIT-36LS" && d.Code != "PIT36LS" &&
										d.Code != "PIT-37" && d.Code != "PIT37" &&
										d.Code != "PIT-38" && d.Code != "PIT38" &&
										d.Code != "PIT-39" && d.Code != "PIT39" &&
										d.Code != "PIT-40" && d.Code != "PIT40" &&
										d.Code != "PIT-4R" && d.Code != "PIT4R" && d.Code != "PIT-8AR" && d.Code != "PIT8AR" &&
										d.Code != "PIT-8C" && d.Code != "PIT8C" &&
										d.Code != "VAT-12" && d.Code != "VAT12" &&
										d.Code != "VAT-27" && d.Code != "VAT27" &&
										d.Code != "VAT-7" && d.Code != "VAT7" && d.Code != "VAT-7D" && d.Code != "VAT7D" &&
										d.Code != "VAT-7K" && d.Code != "VAT7K" && d.Code != "VAT-8" && d.Code != "VAT8" &&
										d.Code != "VAT-9M" && d.Code != "VAT9M" &&
										d.Code != "VAT-UE" && d.Code != "VATUE" &&
										d.Code != "VAT-UEK" && d.Code != "VATUEK")
										throw new DeclarationsForQualifiedCertificateOnlyException();

									// For these remitter forms the remitter must be a natural
									// person, for all others the taxpayer; a missing party or
									// another kind aborts the run.
									if (d.Code == "PIT-4R" || d.Code == "PIT4R" || d.Code == "PIT-8AR" || d.Code == "PIT8AR" ||
										d.Code == "PIT-8C" || d.Code == "PIT8C" || d.Code == "PIT-11" || d.Code == "PIT11" ||
										d.Code == "PIT-40" || d.Code == "PIT40")
									{
										if (d.TaxRemitter == null) throw new InvalidOperationException("Brak płatnika.");
										if (d.TaxRemitter.Kind != TaxPayerKind.NaturalPerson)
											throw new DeclarationsForLegalEntitiesException();
									}
									else
									{
										if (d.TaxPayer == null) throw new InvalidOperationException("Brak podatnika.");
										if (d.TaxPayer.Kind != TaxPayerKind.NaturalPerson)
											throw new DeclarationsForLegalEntitiesException();
									}
								}

								//Wyszukiwanie poświadczenia
								Result.Verify(EDKService.GetAutorizationData(
									Path.Combine(settings.DeclarationsPath, repository), out autorizationData));
								// Without authorisation data the run ends without signing.
								if (autorizationData == null) return res;
								verificationType = VerificationType.Autorization;
							}
							break;
						case DeclarationOperationType.Send:
						case DeclarationOperationType.Confirm:
							settings = DeclarationsSettings.Load();
							// Send and Confirm need only a path and a gate; a gate still undefined
							// after the fallback to defaults aborts with GateNotSetException.
							if (settings == null || string.IsNullOrEmpty(settings.DeclarationsPath) ||
								settings.Gate == GateType.GateUndefined)
							{
								settings = DeclarationsSettings.GetDefaultSettings(true);
								settings.Save();
							}
							if (settings.Gate == GateType.GateUndefined) throw new GateNotSetException();

							//Odświeżenie tytułu okna głównego
							if (owner != null && owner is IeDeklaracjeForm)
							{
								IeDeklaracjeForm form = owner as IeDeklaracjeForm;
								if (form != null) form.SetTitle();
							}

							// The gate from settings is applied to Sender before any declaration
							// is handled, and sending to the test gate asks for confirmation,
							// default No.
							Result.Verify(Sender.SetGateServiceURI(settings.Gate));
							if (operation == DeclarationOperationType.Send && Sender.IsTestGate)
							{
								if (MessageBox.Show(owner, 
									(single ? string.Format(Properties.Resources.TestGateSendDeclarationWarning, declarations[0].Name) 
									: Properties.Resources.TestGateSendDeclarationsWarning), operationStr,
									MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
									return res;
							}
							break;
						case DeclarationOperationType.Delete:
							// Deletion asks first, default No.
							if (MessageBox.Show(owner,
								(single ? string.Format(Properties.Resources.DeleteDeclarationQuestion, declarations[0].Name) 
								: Properties.Resources.DeleteDeclarationsQuestion), operationStr, 
								MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes) 
								return res;
							break;
					}

					if (!single && BeginAction != null)
					{
						ProgressActionEventArgs ev = new ProgressActionEventArgs(new ProgressInfo(operationStr, 0, declarations.Length));
						BeginAction(this, ev);
						// Cancelling here returns before any declaration is touched, though the
						// finally block still raises EndAction.
						if (ev.Cancel) return res;
					}
					dtStart = DateTime.Now;

					//Rozpoczęcie bieżącej operacji
					int count = 0;
					int success = 0;
					foreach (IDeclaration declaration in declarations)
					{
						count++;
						if (!single && ActionProgress != null)
						{
							ProgressActionEventArgs ev = new ProgressActionEventArgs(new ProgressInfo(operationStr, count, declarations.Length));
							ActionProgress(this, ev);
							if (ev.Cancel) return res;
						}

						IResult res1 = new SResult();
						// Each declaration is cast to DeclarationInFiles to find its gate folder,
						// so any other implementation throws and ends the run through the catch
						// below. Without write permission the operation is skipped with a message,
						// and with several declarations Cancel leaves the loop.
						PathCredentials credentials = FileHelper.GetPathCredentials(((DeclarationInFiles)declaration).GetDeclarationGateFolder());
						if (!credentials.CanWrite)
						{
							if(declarations.Length > 1)
							{
								if (MessageBox.Show(owner, string.Format(DeclarationOperationsRes.OperationContinueOrAbort, "Operacja nie może zostać wykonana. Brak uprawnień do zapisu."), operationStr, MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
									break;
							}
							else
							{
								MessageBox.Show(owner, "Operacja nie może zostać wykonana. Brak uprawnień do zapisu.", operationStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
						else
						{
							switch (operation)
							{
								case DeclarationOperationType.Validate:
									res1 = declaration.Validate();
									break;
								case DeclarationOperationType.Sign:
									if (verificationType == VerificationType.QualifiedCertificate)
										res1 = declaration.SignDeclaration(cert.X509Certificat);
									else
										res1 = declaration.SignDeclaration(autorizationData);
									break;
								case DeclarationOperationType.Send:
									res1 = declaration.SendDeclaration();
									// A successful send is followed at once by a confirmation,
									// whose result becomes the declaration's result.
									if (res1.Success) res1 = declaration.ConfirmDeclaration();
									break;
								case DeclarationOperationType.Confirm:
									// A stored gate that is nonzero and differs from the current
									// one triggers a warning: Yes confirms anyway, No skips the
									// declaration without adding a result, Cancel ends the run.
									if (declaration.StatusGate != 0 && declaration.StatusGate != (int)Sender.Gate)
									{
										string gate1, gate2;
										if (Sender.Gate == GateType.GateTest)
										{
											gate1 = DeclarationOperationsRes.TestGateString1;
											gate2 = DeclarationOperationsRes.MFGateString;
										}
										else
										{
											gate1 = DeclarationOperationsRes.MFGateString;
											gate2 = DeclarationOperationsRes.TestGateString2;
										}
										DialogResult dres = MessageBox.Show(owner,
											string.Format(DeclarationOperationsRes.WrongConfirmGateWarning,
											declaration.Name, gate1, gate2), operationStr,
											MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
										if (dres == DialogResult.No) continue;
										if (dres == DialogResult.Cancel) return res;
									}
									res1 = declaration.ConfirmDeclaration();
									break;
								case DeclarationOperationType.Delete:
									res1 = declaration.RemoveDeclaration();
									// Only successful removals are collected for
									// deletedDeclarations.
									if (res1.Success) deletedDeclarationList.Add(declaration);
									break;
							}
						}

						DateTime dtEnd = DateTime.Now;
						if (res1.Success)
						{
							success++;
							// A single validation shows its outcome; a Valid still null afterwards
							// shows nothing.
							if (single && operation == DeclarationOperationType.Validate)
							{
								IDeclaration d = declarations[0];
								if (d.Valid == true)
									MessageBox.Show(owner, string.Format(Properties.Resources.ValidMessage, d.Name), operationStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
								else if (d.Valid == false)
									MessageBox.Show(owner, string.Format(Properties.Resources.InvalidMessage, d.Name), operationStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
						else
						{
							// With several declarations a failure offers OK to continue and Cancel
							// to stop; break leaves the loop, so the finally block still reports.
							if (declarations.Length > 1)
							{
								if (MessageBox.Show(owner, string.Format(DeclarationOperationsRes.OperationContinueOrAbort, res1.Message), operationStr, MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
									break;
							}
							else
							{
								MessageBox.Show(owner, res1.Message, operationStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
						res.Add(res1);
					}
				}
				catch (Exception ex)
				{
					//Obsługa błędów 
					res.Add(ex);

					// Any exception, from setup or from a declaration, stops the run; it is
					// recorded in the result and shown to the user.
					MessageBox.Show(owner, ex.Message, Properties.Resources.ErrorMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					// EndAction follows every multi-declaration run that got past the empty-input
					// check, including cancelled and failed ones, with the time since dtStart was
					// last set.
					if (!single && EndAction != null)
					{
						ProgressActionEventArgs ev = new ProgressActionEventArgs(new ProgressInfo(operationStr, 0, 0, DateTime.Now - dtStart));
						EndAction(this, ev);
					}

					if (deletedDeclarationList != null && deletedDeclarationList.Count > 0)
						deletedDeclarations = deletedDeclarationList.ToArray();
				}
				return res;
			}
		}

		/// <summary>
		/// Signing callback that presents the document on the active form and reports whether the
		/// user has seen it.
		/// </summary>
		private void eSignature_ShowDeclaration(object sender, IDokument declaration, out bool iHaveSeenDeclaration)
		{
			eSignature.ShowDeclarationDefault(Form.ActiveForm, declaration, out iHaveSeenDeclaration);
		}

		/// <summary>
		/// Signing callback that reports the document as seen without showing it.
		/// </summary>
		private void eSignature_ConfirmDeclarationSeen(object sender, IDokument declaration, out bool iHaveSeenDeclaration)
		{
			iHaveSeenDeclaration = true;
		}

	}
}
