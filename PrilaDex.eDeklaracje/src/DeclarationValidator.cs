/*
 * Validates an XML file against the schemas it declares inline or by schema location, and returns
 * every problem as a list of exceptions. Schema errors, schema-fetch failures from
 * SageXmlUrlResolver and read failures all go into one list. An empty list means either the file
 * passed or validation was cancelled.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using PrilaDex.EDK.Service.File;
using PrilaDex.EDK.Service.Send;

namespace PrilaDex.eDeklaracje
{
	public static class DeclarationValidator
    {
		/// <summary>
		/// This flag is process-wide and shared by all callers; Validate checks it only on entry.
		/// </summary>
		static bool bCancel = false;

		public static bool CancelValid { get { return bCancel; } set { bCancel = value; } }


		public static List<Exception> Validate(string fileName)
		{
            List<Exception> errors = new List<Exception>();
            
            if (bCancel)
                return errors;

			XmlReaderSettings settings = new XmlReaderSettings();			

			settings.ValidationType = ValidationType.Schema;
			settings.ValidationFlags = XmlSchemaValidationFlags.ProcessInlineSchema;
			settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
			settings.XmlResolver = new SageXmlUrlResolver(errors);
			settings.ValidationEventHandler += delegate(object sender, ValidationEventArgs args)
			{
				errors.Add(args.Exception);
			};
			// An exception raised while opening the file is not caught here and reaches the
			// caller.
			using (XmlReader reader = XmlReader.Create(fileName, settings))
			{
				try
				{
          while (reader.Read()) ;
				}
				catch (Exception exc)
				{
					errors.Add(exc);
					etdTrace.WriteExToLogFile(exc);
				}
			}
			return errors;
		}
	}
}
