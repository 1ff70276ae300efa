/*
 * Maps the JSON of a white-list lookup service, where each reply wrapper holds an exception object
 * and a result whose request id and time come from BaseData. Single lookups arrive as
 * SearchResult, multi-subject lookups as SearchResults, and grouped lookups as SearchResults2,
 * whose entries pair an identifier with its subjects. SearchResults.PrepareFromSearchResults2
 * converts the grouped form into the flat subject list, and CheckResult carries the answer of an
 * account check.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrilaDex.Lorvomex.Online.Services.Client.DTO.WhiteList
{
    /// <summary>
    /// Dates are nullable so a JSON null or missing date deserializes as null; the lists are null,
    /// not empty, when their field is absent.
    /// </summary>
    public class Subject
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("nip")]
        public string Nip { get; set; }

        [JsonProperty("statusVat")]
        public string StatusVat { get; set; }

        [JsonProperty("regon")]
        public string Regon { get; set; }

        [JsonProperty("pesel")]
        public string Pesel { get; set; }

        [JsonProperty("krs")]
        public string Krs { get; set; }

        [JsonProperty("residenceAddress")]
        public string ResidenceAddress { get; set; }

        [JsonProperty("workingAddress")]
        public string WorkingAddress { get; set; }

        [JsonProperty("representatives")]
        public IList<Representative> Representatives { get; set; }

        [JsonProperty("authorizedClerks")]
        public IList<AuthorizedClerk> AuthorizedClerks { get; set; }

        [JsonProperty("partners")]
        public IList<Partner> Partners { get; set; }

        [JsonProperty("registrationLegalDate")]
        public DateTime? RegistrationLegalDate { get; set; }

        [JsonProperty("registrationDenialDate")]
        public DateTime? RegistrationDenialDate { get; set; }

        [JsonProperty("registrationDenialBasis")]
        public string RegistrationDenialBasis { get; set; }

        [JsonProperty("restorationDate")]
        public DateTime? RestorationDate { get; set; }

        [JsonProperty("restorationBasis")]
        public string RestorationBasis { get; set; }

        [JsonProperty("accountNumbers")]
        public IList<string> AccountNumbers { get; set; }

        /// <summary>
        /// False both when the service answers false and when the field is missing.
        /// </summary>
        [JsonProperty("hasVirtualAccounts")]
        public bool HasVirtualAccounts { get; set; }
    }

    public class AuthorizedClerk
    {
        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("pesel")]
        public string Pesel { get; set; }

        [JsonProperty("nip")]
        public string Nip { get; set; }
    }

    public class Error
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }
    }

    public class Partner
    {
        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("pesel")]
        public string Pesel { get; set; }

        [JsonProperty("nip")]
        public string Nip { get; set; }

        [JsonProperty("companyName")]
        public string CompanyName { get; set; }
    }

    public class Representative
    {
        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("pesel")]
        public string Pesel { get; set; }

        [JsonProperty("nip")]
        public string Nip { get; set; }
    }

    public class BaseData
    {
        [JsonProperty("requestId")]
        public string RequestId { get; set; }

        [JsonProperty("requestDateTime")]
        public DateTime RequestDateTime { get; set; }
    }

    public class SearchItem : BaseData
    {
        [JsonProperty("subject")]
        public Subject Subject { get; set; }
    }

    public class SearchItems : BaseData
    {
        [JsonProperty("subjects")]
        public IList<Subject> Subjects { get; set; }
    }

    /// <summary>
    /// One group of the grouped reply; Identifier is dropped when PrepareFromSearchResults2
    /// flattens the groups.
    /// </summary>
    public class Entries
    {
        [JsonProperty("identifier")]
        public string Identifier { get; set; }

        [JsonProperty("subjects")]
        public IList<Subject> Subjects { get; set; }
    }

    /// <summary>
    /// Differs from SearchItems only by nesting subjects inside entries instead of listing them
    /// directly.
    /// </summary>
    public class SearchItems2 : BaseData
    {
        [JsonProperty("entries")]
        public IList<Entries> Entries { get; set; }
    }

    public class SearchResult
    {
        [JsonProperty("exception")]
        public Error Exception { get; set; }

        [JsonProperty("result")]
        public SearchItem Result { get; set; }
    }

    public class SearchResults
    {
        [JsonProperty("exception")]
        public Error Exception { get; set; }

        [JsonProperty("result")]
        public SearchItems Result { get; set; }

        /// <summary>
        /// Overwrites both properties; searchResults2 and its Result must be non-null or a
        /// NullReferenceException is thrown, while null Entries or null Subjects lists are skipped
        /// and leave an empty list.
        /// </summary>
        public void PrepareFromSearchResults2(SearchResults2 searchResults2)
        {
            // The Error object is shared by reference with the source, not copied.
            Exception = searchResults2.Exception;
            Result = new SearchItems();
            Result.RequestDateTime = searchResults2.Result.RequestDateTime;
            Result.RequestId = searchResults2.Result.RequestId;
            // Subjects are appended in entry order with no duplicate removal and the same Subject
            // objects are reused; for example entries holding two and one subjects yield a list of
            // three.
            Result.Subjects = new List<Subject>();

            if (searchResults2.Result.Entries != null)
            {
                foreach (var entry in searchResults2.Result.Entries)
                {
                    if (entry.Subjects != null)
                    {
                        foreach (var subject in entry.Subjects)
                        {
                            Result.Subjects.Add(subject);
                        }
                    }
                }
            }
        }
    }

    public class SearchResults2
    {
        [JsonProperty("exception")]
        public Error Exception { get; set; }

        [JsonProperty("result")]
        public SearchItems2 Result { get; set; }
    }


    /// <summary>
    /// AccountAssigned keeps the service's raw string value.
    /// </summary>
    public class CheckData : BaseData
    {
        [JsonProperty("accountAssigned")]
        public string AccountAssigned { get; set; }
    }

    public class CheckResult
    {
        [JsonProperty("exception")]
        public Error Exception { get; set; }

        [JsonProperty("result")]
        public CheckData Result { get; set; }
    }
}
