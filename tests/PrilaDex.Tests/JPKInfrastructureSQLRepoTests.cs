/*
 * Checks that JpkSubjectRepository builds the JPK subject from whatever ICompanyDataService
 * returns, reading the card on every call. The test swaps the card's data on the same repository
 * between calls and expects the new values.
 */
using System;
using PrilaDex.Company.Interfaces.DTO;
using PrilaDex.Company.Interfaces.Services;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.Infrastructure.SQL.Repositories;
using Xunit;

namespace PrilaDex.Tests
{
    public class JPKInfrastructureSQLRepoTests
    {
        /// <summary>The company card as the host program hands it in.</summary>
        class CompanyCard : ICompanyDataService
        {
            public CompanyData Data;
            public CompanyData GetCompanyData() => Data;
        }

        [Fact]
        public void JpkSubject_IsTakenFromTheCompanyCard()
        {
            var card = new CompanyCard
            {
                Data = new CompanyData
                {
                    CompanyPersonKind = CompanyPersonKind.ckpNaturalPerson,
                    PersonFirstName = "Jan",
                    PersonSurname = "Nowak",
                    PersonBirthDate = new DateTime(1980, 5, 17),
                    TeleITContact = new TeleITContact { Telephone1 = "600100200", Email = "jan@example.com" }
                }
            };
            var repository = new JpkSubjectRepository(card);

            JpkSubjectData subject = repository.GetJpkSubjectData();
            Assert.Equal(("600100200", "jan@example.com", true, "Jan", "Nowak", new DateTime(1980, 5, 17)),
                (subject.Telephone, subject.Email, subject.IsNaturalPerson, subject.NaturalPersonFirstName, subject.NaturalPersonSurname, subject.NaturalPersonBirthDate));

            // A legal person without an IT contact, and no company at all.
            card.Data = new CompanyData { CompanyPersonKind = CompanyPersonKind.ckpLegalPerson };
            // A legal person with no TeleITContact gives IsNaturalPerson false and a null
            // telephone.
            subject = repository.GetJpkSubjectData();
            Assert.False(subject.IsNaturalPerson);
            Assert.Null(subject.Telephone);
            card.Data = null;
            // With no company data at all, a subject is still returned, not null.
            Assert.NotNull(repository.GetJpkSubjectData());
        }
    }
}
