/*
 * Declares schema queries: the company kind and amount presentation status a schema defines, the
 * kinds available under a path, the schema name for a kind and status pair, the schema path
 * referenced by an XML document or file, the UI elements of a schema or of the schema behind an
 * XML file, and whether a company is periodable.
 */
using PrilaDex.JPK_SF.Interfaces.DTO;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public interface IJPK_SFSchemaUseService
    {
        JPK_SFCompanyKind GetJPKCompanyKindFromSchema(string schemaFilePath);

        JPK_SFCompanyKind GetJPKCompanyKind4Xml(string xmlFilePath);

        IEnumerable<JPK_SFCompanyKind> GetAvailableJPKCompanyKinds(string schemaPath);

        AmountPresentationStatus GetJPKAmountStatusFromSchema(string schemaFilePath);

        string GetSchemaName(JPK_SFCompanyKind companyStatus, AmountPresentationStatus amountStatus, string schemaPath);

        string GetXmlSchemaPath(XDocument doc, string basePath);

        string GetXmlSchemaPath(string xmlFilePath);

        IEnumerable<SchemaUIElement> GetSchemaUIElementsForXml(string xmlFilePath);

        IEnumerable<SchemaUIElement> GetSchemaUIElements(string schemaFilePath);

        void InjectExistingParameters2List(List<SchemaUIElement> list, JPK_SF_CreationParameters existingJPK_SFParameters);

        Tuple<string, IEnumerable<SchemaUIElement>> FindElementsByTypeName(string schemaFilePath, string name, IEnumerable<ElementChoice> uiChoices);

        bool IsPeriodableCompany(string schemaFilePath);
    }
}
