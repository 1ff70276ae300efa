/*
 * Builds the subject data for JPK by reading the company record through the injected company data
 * service and copying its contact telephone, email and natural-person details.
 */
using PrilaDex.Company.Interfaces.DTO;
using PrilaDex.Company.Interfaces.Services;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Interface;

namespace PrilaDex.JPK.Infrastructure.SQL.Repositories {
	public class JpkSubjectRepository : IJpkSubjectRepository {
		readonly ICompanyDataService companyDataService;

		public JpkSubjectRepository(ICompanyDataService companyDataService) {
			this.companyDataService = companyDataService;
		}
		public JpkSubjectData GetJpkSubjectData() {
			JpkSubjectData jpkSubject = new JpkSubjectData();
			CompanyData companyData = companyDataService.GetCompanyData();
			// If the service returns null, a new JpkSubjectData with default values is returned
			// instead of null.
			if (companyData != null) {
				if (companyData.TeleITContact != null) {
					jpkSubject.Telephone = companyData.TeleITContact.Telephone1;
					jpkSubject.Email = companyData.TeleITContact.Email;
				}
				// IsNaturalPerson is true only for ckpNaturalPerson, but the name and birth date
				// fields are copied whatever the kind.
				jpkSubject.IsNaturalPerson = (companyData.CompanyPersonKind == CompanyPersonKind.ckpNaturalPerson);
				jpkSubject.NaturalPersonFirstName = companyData.PersonFirstName;
				jpkSubject.NaturalPersonSurname = companyData.PersonSurname;
				jpkSubject.NaturalPersonBirthDate = companyData.PersonBirthDate;
			}
			return jpkSubject;
		}
	}
}
