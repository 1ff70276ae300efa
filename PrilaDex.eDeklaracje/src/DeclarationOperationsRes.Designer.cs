namespace PrilaDex.eDeklaracje
{
    /// <summary>
    ///   Klasa zasobu wymagająca typowania, przeznaczona do wyszukiwania zlokalizowanych ciągów itp.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie za pomocą narzędzia StronglyTypedResourceBuilder
    // klasy za pomocą narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć składową, edytuj plik ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie utwórz projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DeclarationOperationsRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DeclarationOperationsRes() {
        }
        
        /// <summary>
        ///   Zwraca wystąpienie buforowanej klasy ResourceManager używanej przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PrilaDex.eDeklaracje.DeclarationOperationsRes", typeof(DeclarationOperationsRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków pobierania zasobów przy użyciu tej klasy wymagającej typowania.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zatwierdź (desygnuj).
        /// </summary>
        internal static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Confirm16 {
            get {
                object obj = ResourceManager.GetObject("Confirm16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zatwierdzenie deklaracji.
        /// </summary>
        internal static string ConfirmDescription {
            get {
                return ResourceManager.GetString("ConfirmDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do &amp;Zatwierdź.
        /// </summary>
        internal static string ConfirmShortcut {
            get {
                return ResourceManager.GetString("ConfirmShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Deklaracja nie istnieje.
        /// </summary>
        internal static string DeclarationNotExists {
            get {
                return ResourceManager.GetString("DeclarationNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do &apos;Deklaracja o pliku {0} nie została wysłana przez eDeklaracje.
        /// </summary>
        internal static string DeclarationNotSent {
            get {
                return ResourceManager.GetString("DeclarationNotSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuń.
        /// </summary>
        internal static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Delete16 {
            get {
                object obj = ResourceManager.GetObject("Delete16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuń deklarację.
        /// </summary>
        internal static string DeleteDescription {
            get {
                return ResourceManager.GetString("DeleteDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usu&amp;ń.
        /// </summary>
        internal static string DeleteShortcut {
            get {
                return ResourceManager.GetString("DeleteShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Szczegóły.
        /// </summary>
        internal static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Details16 {
            get {
                object obj = ResourceManager.GetObject("Details16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wyświetlanie szczegółów o deklaracji.
        /// </summary>
        internal static string DetailsDescription {
            get {
                return ResourceManager.GetString("DetailsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Szczegó&amp;ły.
        /// </summary>
        internal static string DetailsShortcut {
            get {
                return ResourceManager.GetString("DetailsShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Filtrowanie.
        /// </summary>
        internal static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Filter16 {
            get {
                object obj = ResourceManager.GetObject("Filter16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ogranicz zakres deklaracji.
        /// </summary>
        internal static string FilterDescription {
            get {
                return ResourceManager.GetString("FilterDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Fil&amp;trowanie.
        /// </summary>
        internal static string FilterShortcut {
            get {
                return ResourceManager.GetString("FilterShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do &quot;Dokument o pliku {0} został złożony za pośrednictwem bramki ministerstwa.
        ///
        ///Numer PIN: {1}.&quot;.
        /// </summary>
        internal static string MFGateString {
            get {
                return ResourceManager.GetString("MFGateString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do &quot;Zawartość owego pliku różni się od tej w operacji (szczegóły w widoku &quot;Status&quot;).
        ///
        ///Kontynuować/przerwać?&quot;.
        /// </summary>
        internal static string OperationContinueOrAbort {
            get {
                return ResourceManager.GetString("OperationContinueOrAbort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap print_16 {
            get {
                object obj = ResourceManager.GetObject("print_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Refresh16 {
            get {
                object obj = ResourceManager.GetObject("Refresh16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wyślij.
        /// </summary>
        internal static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Send16 {
            get {
                object obj = ResourceManager.GetObject("Send16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wysyłanie deklaracji w podpisany sposób.
        /// </summary>
        internal static string SendDescription {
            get {
                return ResourceManager.GetString("SendDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wy&amp;ślij.
        /// </summary>
        internal static string SendShortcut {
            get {
                return ResourceManager.GetString("SendShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Podpisz.
        /// </summary>
        internal static string Sign {
            get {
                return ResourceManager.GetString("Sign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Sign16 {
            get {
                object obj = ResourceManager.GetObject("Sign16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Podpisanie deklaracji przed wysłaniem.
        /// </summary>
        internal static string SignDescription {
            get {
                return ResourceManager.GetString("SignDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Podp&amp;isz.
        /// </summary>
        internal static string SignOperation {
            get {
                return ResourceManager.GetString("SignOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pr&amp;zygotuj.
        /// </summary>
        internal static string SignShortcut {
            get {
                return ResourceManager.GetString("SignShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Status.
        /// </summary>
        internal static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do &quot;Weryfikacja z bramką ministerstwa zakończyła się sukcesem.
        ///Kwota do zapłaty: {0}.
        ///Aby śledzić status deklaracji wejdź na stronę www.mojepodatki.gov.pl i uzyskaj UPO używając numeru PIN: {1}.&quot;.
        /// </summary>
        internal static string TestGateString1 {
            get {
                return ResourceManager.GetString("TestGateString1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do &quot;Weryfikacja z bramką ministerstwa zakończyła się sukcesem.
        ///Kwota do zapłaty: {0}.
        ///Aby uzyskać status oraz UPO wyślij deklarację używając przycisku &quot;{1}&quot; w grupie operacji &quot;{2}&quot;.&quot;.
        /// </summary>
        internal static string TestGateString2 {
            get {
                return ResourceManager.GetString("TestGateString2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Weryfikuj.
        /// </summary>
        internal static string Validate {
            get {
                return ResourceManager.GetString("Validate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Validate16 {
            get {
                object obj = ResourceManager.GetObject("Validate16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Weryfikacja deklaracji w bramce ministerstwa.
        /// </summary>
        internal static string ValidateDescription {
            get {
                return ResourceManager.GetString("ValidateDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do &amp;Weryfikuj.
        /// </summary>
        internal static string ValidateShortcut {
            get {
                return ResourceManager.GetString("ValidateShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybrano złożenie w bramce ministerstwa, ale deklaracja nie została zatwierdzona. Czy kontynuować operacje?.
        /// </summary>
        internal static string WrongConfirmGateWarning {
            get {
                return ResourceManager.GetString("WrongConfirmGateWarning", resourceCulture);
            }
        }
    }
}
