/*
 * Decides whether a declaration meets a set of optional criteria: status flags, submitting
 * purpose, report year and months, repository, module, tax ID, form code, taxpayer name and
 * signer. A criterion is off while its field holds null, FormSubmittingPurpose.Unknown or
 * Months.WholeYear, and the string setters turn empty input into null to keep that rule. Match
 * checks the active criteria in turn and rejects on the first mismatch. The copy constructor and
 * Default rebuild the state, while the fixed flags make the Repository and Module setters ignore
 * new values.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using PrilaDex.EDK.Definition;
using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDex.eDeklaracje
{
	#region Klasa DeclarationFilter

	/// <summary>
	/// Instance fields below take part in binary serialization; the static anyValue does not.
	/// </summary>
	[Serializable()]
	public class DeclarationFilter : IDeclarationFilter
	{
		#region Pola

		/// <summary>
		/// Holds the value returned by DeclarationFiles.MakeValidFileName in the Repository setter,
		/// so Match compares that form with declaration.Repository.
		/// </summary>
		private string repository;           
		private string module;               
		/// <summary>
		/// While true, assignments to Repository are silently ignored, including those made by
		/// Default; fixedModule does the same for Module.
		/// </summary>
		private bool fixedRepository;        
		private bool fixedModule;            
		/// <summary>
		/// Label shared by all instances and exposed through AnyValueName; Match never compares
		/// against it.
		/// </summary>
		private static string anyValue = "-- dowolny --";      
		private FormSubmittingPurpose submittingPurpose;	
		private string declarationType;		
		/// <summary>
		/// Kept as text and compared with the declaration's year as text, e.g. "2023" matches a
		/// ReportYear of 2023.
		/// </summary>
		private string year;				
		/// <summary>
		/// WholeYear turns the month criterion off, while None makes Match reject every
		/// declaration.
		/// </summary>
		private Months months;				
		/// <summary>
		/// Trimmed and stripped of hyphens before comparison, and matched against either the
		/// taxpayer's or the remitter's tax ID.
		/// </summary>
		private string nip;					
		private string taxPayerName;		
		private string signedBy;			
		/// <summary>
		/// For this and the three flags below, null turns the check off, and true or false must
		/// equal the declaration's value exactly, so a declaration whose status is null fails
		/// either.
		/// </summary>
		private Nullable<bool> valid;		
		private Nullable<bool> signed;		
		private Nullable<bool> sent;		
		private Nullable<bool> confirmed;	
	
		#endregion

		#region Właściwości

		public static string AnyValueName 
		{
			get {return anyValue; }
		}

		#endregion

		#region Publiczne metody

		//Konstruktor
		public DeclarationFilter() 
		{
			repository = module = null;
			this.fixedRepository = this.fixedModule = false;

			declarationType = null;
			submittingPurpose = FormSubmittingPurpose.Unknown;

			year = null;
			months = Months.WholeYear;

			nip = null;
			taxPayerName = null;
			signedBy = null;
			valid = null;
			signed = null;
			sent = null;
			confirmed = null;
		}

		//Konstruktor
		public DeclarationFilter(IDeclarationFilter filter) : this() 
		{
			// A null source keeps the defaults set by this().
			if (filter == null) return;

			// These setters run while both fixed flags are still false from this(), so the
			// source's values get through; the flags are copied only afterwards. The setter also
			// passes the values through MakeValidFileName again.
			Repository = filter.Repository;
			Module = filter.Module;
			this.fixedRepository = filter.FixedRepository;
			this.fixedModule = filter.FixedModule;

			declarationType = filter.DeclarationType;
			submittingPurpose = filter.SubmittingPurpose;

			year = filter.ReportYear;
			months = filter.ReportPeriod;

			taxPayerName = filter.TaxPayerName;
			nip = filter.NIP;
			signedBy = filter.SignedBy;
			valid = filter.Valid;
			signed = filter.Signed;
			sent = filter.Sent;
			confirmed = filter.Confirmed;
		}

		
		/// <summary>
		/// Compares all strings case-insensitively.
		/// </summary>
		public virtual bool Match(IDeclaration declaration)
		{
			return this.Match(declaration, true);
		}
		/// <summary>
		/// ignoreCase applies to every string comparison below, including year, tax ID and form
		/// code. A null declaration fails; an exception from any check is logged and the
		/// declaration then counts as a match.
		/// </summary>
		public virtual bool Match(IDeclaration declaration, bool ignoreCase)
		{
			if (declaration == null) return false;
			Nullable<bool> valid, declValid;

			try
			{
				if (this.valid.HasValue)
				{
					valid = this.valid;
					declValid = declaration.Valid;
					if (valid != declValid) return false;
				}
				if (signed.HasValue)
				{
					valid = signed;
					declValid = declaration.Signed;
					if (valid != declValid) return false;
				}
				if (sent.HasValue)
				{
					valid = sent;
					declValid = declaration.Sent;
					if (valid != declValid) return false;
				}
				if (confirmed.HasValue)
				{
					valid = confirmed;
					declValid = declaration.Confirmed;
					if (valid != declValid) return false;
				}

				// Compared as integers, so the two enum types only need equal numeric values.
				if (submittingPurpose != FormSubmittingPurpose.Unknown) 
				{
					if ((int)submittingPurpose != (int)declaration.SubmittingPurpose) return false;
				}

				if (!string.IsNullOrEmpty(year))
				{
					// Without a report year the period dates stand in: the year matches if it
					// equals the year of ForPeriodFrom or of ForPeriodTo, so a period running from
					// 2022 into 2023 matches both "2022" and "2023"; with neither date it fails.
					if (declaration.ReportYear.HasValue == false) 
					{
						if (!declaration.ForPeriodFrom.HasValue &&
							!declaration.ForPeriodTo.HasValue)
							return false;

						Nullable<int> yearFrom1 = null;
						Nullable<int> yearTo1 = null;

						if (declaration.ForPeriodFrom.HasValue)
							yearFrom1 = declaration.ForPeriodFrom.Value.Year;
						if (declaration.ForPeriodTo.HasValue)
							yearTo1 = declaration.ForPeriodTo.Value.Year;

						bool match = false;
						if (yearFrom1.HasValue)
						{
							if (string.Compare(year, yearFrom1.Value.ToString(), ignoreCase) == 0) match = true;
						}
						if (!match && yearTo1.HasValue)
						{
							if (string.Compare(year, yearTo1.Value.ToString(), ignoreCase) == 0) match = true;
						}
						if (!match) return false;
					}
					else
					{
						if (string.Compare(year, declaration.ReportYear.ToString(), ignoreCase) != 0) return false;
					}
				}

				// Months.None selects nothing, so every declaration fails here.
				if (ReportPeriod == Months.None) return false;
				if (months != Months.WholeYear) 
				{
					// A declaration without a month set is judged by its period dates, turned into
					// a month mask below; without an end date it fails.
					if (declaration.ReportPeriod == Months.None)
					{
						if (!declaration.ForPeriodTo.HasValue) return false;

						DateTime? dtStart = declaration.ForPeriodFrom;
						DateTime? dtEnd = declaration.ForPeriodTo;
						// A missing start falls back to the end date, so the loop covers just that
						// one month.
						if (!dtStart.HasValue) dtStart = dtEnd;

						Months months1 = Months.None;
						int fyear = ReportYear == null ? 0 : Convert.ToInt32(ReportYear);
						// Each step sets bit 2^(month-1) for the visited date, skipping months
						// outside the filter's year when one is set; e.g. 1 Nov 2022 to 1 Feb 2023
						// with year "2023" yields January (1) and February (2), mask 3.
						for (DateTime d = dtStart.Value; d <= dtEnd.Value; d = d.AddMonths(1))
						{
							if (fyear == 0 || fyear == d.Year)
								months1 |= (Months)Convert.ToInt32(Math.Pow(2, d.Month - 1));
						}

						// One shared month is enough: a filter of March and April passes a period
						// covering April alone.
						if ((months & months1) == Months.None) return false;
					}
					else if ((months & declaration.ReportPeriod) == Months.None) return false;

				}

				// An active repository criterion rejects declarations that have no repository.
				if (!string.IsNullOrEmpty(repository))
				{
					if (string.IsNullOrEmpty(declaration.Repository)) return false;
					if (string.Compare(repository, declaration.Repository, ignoreCase) != 0) return false;
				}
				if (!string.IsNullOrEmpty(module))
				{
					if (string.IsNullOrEmpty(declaration.Module)) return false;
					if (string.Compare(module, declaration.Module, ignoreCase) != 0) return false;
				}

				if (!string.IsNullOrEmpty(nip))
				{
					// E.g. " 111-222-33-44 " becomes "1112223344", while the declaration's IDs are
					// compared as stored.
					string nip1 = nip.Trim().Replace("-", string.Empty);
					string tpnip1 = null;
					string trnip1 = null;
					if (declaration.TaxPayer != null)
						tpnip1 = declaration.TaxPayer.NIP;
					if (declaration.TaxRemitter != null)
						trnip1 = declaration.TaxRemitter.NIP;

					// With neither ID present the declaration fails; otherwise either the
					// taxpayer's or the remitter's ID may match.
					if (string.IsNullOrEmpty(tpnip1) && string.IsNullOrEmpty(trnip1))
						return false;

					bool match = false;
					if (!string.IsNullOrEmpty(tpnip1) && string.Compare(nip1, tpnip1, ignoreCase) == 0)
						match = true;
					if (!match && !string.IsNullOrEmpty(trnip1) && string.Compare(nip1, trnip1, ignoreCase) == 0)
						match = true;
					if (!match) return false;
				}

				// The filter's DeclarationType is matched against the declaration's Code.
				if (!string.IsNullOrEmpty(declarationType))
				{
					if (string.IsNullOrEmpty(declaration.Code)) return false;
					if (string.Compare(declarationType, declaration.Code, ignoreCase) != 0) return false;
				}

				// Either the taxpayer's or the remitter's name may match, as for the tax ID.
				if (!string.IsNullOrEmpty(taxPayerName))
				{
					string tpname1 = declaration.TaxPayer != null ? declaration.TaxPayer.Name : null;
					string trname1 = declaration.TaxRemitter != null ? declaration.TaxRemitter.Name : null;
					// A missing party or name compares unequal to the non-empty filter value, so
					// it cannot match.
					if (string.Compare(taxPayerName, tpname1, ignoreCase) != 0 && string.Compare(taxPayerName, trname1, ignoreCase) != 0) return false;
				}

				// The signer is the certificate subject's CN, or the name in the authorisation data,
				// as the declaration's details show it.
				if (!string.IsNullOrEmpty(signedBy))
				{
					string signer = null;
					X509Certificate2 certificate;
					SAutorizationData autorization;
					// The certificate is tried first, and authorisation data is read only when no
					// certificate is obtained; a certificate whose subject has no CN leaves the
					// signer null, which fails the comparison.
					if (declaration.GetCertificate(out certificate).Success && certificate != null)
					{
						Dictionary<string, string> subject = DeclarationInFiles.SplitX500DistinguishedName(certificate.Subject);
						if (subject != null && subject.ContainsKey("CN")) signer = subject["CN"];
					}
					else if (declaration.GetAutorizationData(out autorization).Success && autorization != null)
						signer = autorization.FName + " " + autorization.LName;
					if (string.Compare(signedBy, signer, ignoreCase) != 0) return false;
				}
			}
			catch(Exception ex)
			{
				PrilaDex.EDK.Service.File.etdTrace.WriteExToLogFile(ex);
				return true;
			}

			return true;
		}

		//Ustawia filtr na wartości domyślne
		public void Default()
		{
			// These go through the setters, so Repository and Module keep their values while their
			// fixed flags are set; the fixed flags themselves are not reset.
			Repository = Module = null;
			DeclarationType = null;
			SubmittingPurpose = FormSubmittingPurpose.Unknown;
			ReportYear = null;
			ReportPeriod = Months.WholeYear;
            TaxPayerName = null;
            NIP = null;
			SignedBy = null;
			Valid = Signed = Sent = Confirmed = null;
		}

		#endregion

		#region IDeclarationFilter Members

		public string Repository
		{
			get
			{
				return this.repository;
			}
			set 
			{
				if (this.fixedRepository) return;
				// Empty input clears the criterion; any other value is stored in the form
				// MakeValidFileName returns, so the getter may not return what was assigned.
				this.repository = (string.IsNullOrEmpty(value)) ? null : DeclarationFiles.MakeValidFileName(value);
			}
		}
		public string Module
		{
			get
			{
				return this.module;
			}
			set
			{
				if (this.fixedModule) return;
				this.module = (string.IsNullOrEmpty(value)) ? null : DeclarationFiles.MakeValidFileName(value);
			}
		}
		public bool FixedRepository
		{
			get
			{
				return this.fixedRepository;
			}
			set 
			{
				this.fixedRepository = value;
			}
		}	
		public bool FixedModule
		{
			get 
			{
				return this.fixedModule;
			}
			set 
			{
				this.fixedModule = value;
			}
		}

		public string DeclarationType
		{
			get 
			{ 
				return declarationType; 
			}
			set 
			{ 
				// This and the other string setters store null for an empty string, so their
				// getters never return "".
				declarationType = string.IsNullOrEmpty(value) ? null : value; 
			}
		}
		public FormSubmittingPurpose SubmittingPurpose 
		{ 
			get 
			{ 
				return submittingPurpose; 
			}
			set 
			{ 
				submittingPurpose = value; 
			}
		}

		public string ReportYear 
		{ 
			get 
			{
				return year; 
			}
			set 
			{
				year = string.IsNullOrEmpty(value) ? null : value; 
			}
		}
		public Months ReportPeriod 
		{ 
			get 
			{ 
				return months; 
			}
			set 
			{ 
				months = value; 
			}
		}	
	
		public string TaxPayerName 
		{
			get 
			{ 
				return taxPayerName; 
			}
			set 
			{ 
				taxPayerName = string.IsNullOrEmpty(value) ? null : value; 
			}
		}
		public string NIP 
		{ 
			get 
			{ 
				return nip; 
			}
			set 
			{ 
				nip = string.IsNullOrEmpty(value) ? null : value; 
			}
		}
		public string SignedBy 
		{ 
			get 
			{ 
				return signedBy; 
			}
			set 
			{ 
				signedBy = string.IsNullOrEmpty(value) ? null : value; 
			}
		}
		public Nullable<bool> Valid 
		{ 
			get 
			{ 
				return valid; 
			}
			set 
			{ 
				valid = value; 
			}
		}
		public Nullable<bool> Signed 
		{ 
			get 
			{ 
				return signed; 
			}
			set 
			{ 
				signed = value; 
			}
		}
		
		public Nullable<bool> Sent 
		{ 
			get 
			{ 
				return sent; 
			}
			set 
			{ 
				sent = value; 
			}
		}
		public Nullable<bool> Confirmed 
		{
			get 
			{ 
				return confirmed; 
			}
			set 
			{ 
				confirmed = value; 
			}
		}

		#endregion
	}

	#endregion
}
