/*
 * Reads and writes a declaration status kept as one semicolon-separated text file. Read loads the
 * whole file, splits it on ';' and tries layouts from most to least specific:
 * repository;module;gate;status;description, then gate;status;description;repository;module, then
 * gate;status;description, then status;description, and finally plain text. The first parser that
 * succeeds fills all five public fields. Any pieces past the expected ones are joined back into
 * the description with ';', so a description may itself contain semicolons. Write overwrites the
 * file through a format resource.
 */
using System;
using System.IO;
using System.Linq;

namespace PrilaDex.eDeklaracje
{
    public class EdkStatus
    {
        public string repository;
        public string module;
        public JPK.ApplicationLayer.Domain.GateType gateType;
        public int internalDeclarationStatus;
        public string statusDescription;

        /// <summary>
        /// Defaults mean an instance that was never read writes empty texts, an undefined gate and
        /// status zero.
        /// </summary>
        public EdkStatus()
        {
            repository = module = statusDescription = string.Empty;
            gateType = JPK.ApplicationLayer.Domain.GateType.GateUndefined;
            internalDeclarationStatus = 0;
        }

        public bool Read(string statusPath)
        {
            // Known module names; a layout counts as carrying repository and module only when a
            // piece matches one of these exactly, case included.
            string[] modules = new string[] { "MKP", "FK", "KD", "HM" };
            bool fileRead = false;
            string fileContent;
            using (StreamReader sr = new StreamReader(statusPath))
            {
                fileContent = sr.ReadToEnd();
            }

            var elements = fileContent.Split(';');
            if (elements != null)
            {
                // Order matters: "R;FK;2;5;ok" parses here as gate 2, status 5, repository R,
                // module FK, description "ok", while "2;5;msg;R;FK" fails here because "msg" is
                // not a number and falls through to the gate-first layout.
                if (elements.Length >= 5)
                {
                    fileRead = Parse5Elements(elements, modules);
                }
                if ((elements.Length >= 5) && (!fileRead))
                {
                    fileRead = ParseDev5Elements(elements, modules);
                }
                // Also reached by five-piece files whose numbers sit first but failed above, e.g.
                // "1;3;Sent" gives gate 1, status 3, description "Sent".
                if ((elements.Length >= 3) && (!fileRead))
                {
                    fileRead = Parse3Elements(elements);
                }
                if ((elements.Length >= 2) && (!fileRead))
                {
                    fileRead = Parse2Elements(elements);
                }
                // Parse1Elements cannot fail, so Read returns true whenever the file could be
                // opened; a missing file throws from StreamReader instead.
                if (!fileRead)
                {
                    fileRead = Parse1Elements(elements);
                }
            }



            return fileRead;
        }

        public bool Write(string statusPath)
        {
            using (StreamWriter sw = new StreamWriter(statusPath, false))
            {
                // The resource string supplies the layout; its placeholders 0 to 4 take
                // repository, module, gate as an int, status and description, and must match a
                // layout Read accepts.
                sw.Write(string.Format(DeclarationInFilesRes.StatusFormat, repository, module, (int)gateType, internalDeclarationStatus, statusDescription));
            }

            // Always true; write errors surface as exceptions.
            return true;
        }

        private bool ParseDev5Elements(string[] elements, string[] modules)
        {
            int i = 0, j = 0;
            if ((int.TryParse(elements[0], out j)) && (int.TryParse(elements[1], out i)))
            {
                gateType = (JPK.ApplicationLayer.Domain.GateType)j;
                internalDeclarationStatus = i;
                repository = module = string.Empty;
                // Repository and module are taken only when the last piece is a known module name;
                // otherwise they stay empty and the last two pieces remain part of the
                // description.
                if (modules.Any(k => k.Equals(elements[elements.Length - 1])))
                {
                    repository = elements[elements.Length - 2];
                    module = elements[elements.Length - 1];
                }
                statusDescription = elements[2];
                // When a module was found, the last two pieces are excluded from the description,
                // e.g. "2;5;a;b;R;FK" gives description "a;b".
                for (int k = 3; k < elements.Length - (module.Length > 0 ? 2 : 0); k++)
                {
                    statusDescription += ";" + elements[k];
                }
                return true;
            }
            else return false;
        }

        private bool Parse5Elements(string[] elements, string[] modules)
        {
            int i = 0, j = 0;
            if ((int.TryParse(elements[2], out j)) && (int.TryParse(elements[3], out i)))
            {
                gateType = (JPK.ApplicationLayer.Domain.GateType)j;
                internalDeclarationStatus = i;
                repository = module = string.Empty;
                // Only piece 1 is checked; if it is not a known module, repository and module stay
                // empty and pieces 0 and 1 are not kept anywhere.
                if (modules.Any(k => k.Equals(elements[1])))
                {
                    repository = elements[0];
                    module = elements[1];
                }
                statusDescription = elements[4];
                for (int k = 5; k < elements.Length; k++)
                {
                    statusDescription += ";" + elements[k];
                }
                return true;
            }
            else return false;
        }

        private bool Parse3Elements(string[] elements)
        {
            int i = 0, j = 0;

            if ((int.TryParse(elements[0], out j)) && (int.TryParse(elements[1], out i)))
            {
                gateType = (JPK.ApplicationLayer.Domain.GateType)j;
                internalDeclarationStatus = i;
                repository = module = string.Empty;
                statusDescription = elements[2];
                for (int k = 3; k < elements.Length; k++)
                {
                    statusDescription += ";" + elements[k];
                }
                return true;
            }
            else return false;
        }

        private bool Parse2Elements(string[] elements)
        {
            int i = 0;
            if (int.TryParse(elements[0], out i))
            {
                // This layout carries no gate, so it is reset rather than left from an earlier
                // read.
                gateType = JPK.ApplicationLayer.Domain.GateType.GateUndefined;
                internalDeclarationStatus = i;
                repository = module = string.Empty;
                statusDescription = elements[1];
                for (int k = 2; k < elements.Length; k++)
                {
                    statusDescription += ";" + elements[k];
                }
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Fallback: the whole text, rejoined with ';', becomes the description with status 0.
        /// </summary>
        private bool Parse1Elements(string[] elements)
        {
            gateType = JPK.ApplicationLayer.Domain.GateType.GateUndefined;
            internalDeclarationStatus = 0;
            repository = module = string.Empty;
            statusDescription = elements[0];
            for (int k = 1; k < elements.Length; k++)
            {
                statusDescription += ";" + elements[k];
            }
            return true;
        }
    }
}
