namespace PrilaDex.Charts.UI {
    
    
    /// <summary>
    ///   Klasa zasobów wymagająca zadeklarowanego typu itp. w celu wyszukiwania zlokalizowanych ciągów itp.
    /// </summary>
    // Ta klasa została automatycznie wygenerowana przez klasę StronglyTypedResourceBuilder
    // za pomocą narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć składową, edytuj plik ResX, a następnie ponownie uruchom polecenie ResGen
    // z opcją /str lub ponownie skompiluj projekt programu Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Komunikaty {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Komunikaty() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie elementu ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PrilaDex.Charts.UI.Komunikaty", typeof(Komunikaty).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobów z użyciem tej klasy zasobów wymagającej zadeklarowania typu.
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
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Błąd uruchomienia wykresu..
        /// </summary>
        internal static string BladUruchomieniaWykresu {
            get {
                return ResourceManager.GetString("BladUruchomieniaWykresu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Błąd usunięcia wykresu..
        /// </summary>
        internal static string BladUsunieciaWykresu {
            get {
                return ResourceManager.GetString("BladUsunieciaWykresu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Błąd w trakcie przygotowania okna wykresu..
        /// </summary>
        internal static string BladWTrakciePrzygotowaniaOkna {
            get {
                return ResourceManager.GetString("BladWTrakciePrzygotowaniaOkna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Błąd zapisu wykresu..
        /// </summary>
        internal static string BladZapisWykresu {
            get {
                return ResourceManager.GetString("BladZapisWykresu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Błąd zmiany katalogu danych..
        /// </summary>
        internal static string BladZmianyKatalogu {
            get {
                return ResourceManager.GetString("BladZmianyKatalogu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Brak podpięcia obsługi realizującej definiowanie wykresu..
        /// </summary>
        internal static string BrakPodpieciaObslugiRealizujacejWykres {
            get {
                return ResourceManager.GetString("BrakPodpieciaObslugiRealizujacejWykres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Brak podpięcia obsługi realizującej wyswietlenie wykresu..
        /// </summary>
        internal static string BrakPodpieciaObslugiRealizujacejWyswWykresu {
            get {
                return ResourceManager.GetString("BrakPodpieciaObslugiRealizujacejWyswWykresu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Brak odpowiedniego (picznego) podpięcia funkcji realizującej wyświetlenie wybranych wykresów..
        /// </summary>
        internal static string BrakPodpietejObslugiRealizujacejWyswWykresuWybranychElementow {
            get {
                return ResourceManager.GetString("BrakPodpietejObslugiRealizujacejWyswWykresuWybranychElementow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Brak podpięcia obsługi realizującej zapis danych..
        /// </summary>
        internal static string BrakPodpietejObslugiZapisuDanych {
            get {
                return ResourceManager.GetString("BrakPodpietejObslugiZapisuDanych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Brak podpięcia obsługi realizacji usunięcia. Proszę zgłosić do wsparcia melberen.
        /// </summary>
        internal static string BrakPopieciaObslugiRealizacjiUsuniecia {
            get {
                return ResourceManager.GetString("BrakPopieciaObslugiRealizacjiUsuniecia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Cofnięcie zmian..
        /// </summary>
        internal static string CofniecieZmian {
            get {
                return ResourceManager.GetString("CofniecieZmian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Proszę zdiagnostować błąd..
        /// </summary>
        internal static string NagłowekUsuwanie {
            get {
                return ResourceManager.GetString("NagłowekUsuwanie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nie ma wykresów do wyświetlenia. Proszę najpierw wybrać wykresy..
        /// </summary>
        internal static string NieWybranoWykresowDoWysw {
            get {
                return ResourceManager.GetString("NieWybranoWykresowDoWysw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nie został wybrany żaden wykres. Wyswietlanie wykresu nie będzie realizowane..
        /// </summary>
        internal static string NieWybranyZostalWykresDoWyswietlenia {
            get {
                return ResourceManager.GetString("NieWybranyZostalWykresDoWyswietlenia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do !Proszę nie usuwać wykresu {0}(nr={1}),
        ///dla realizacji operacji wymagane są jej #aktywne dane#,
        ///które zostaną usunięte w trakcie usunięcia wykresu!.
        /// </summary>
        internal static string PytanieCzyUsunąć {
            get {
                return ResourceManager.GetString("PytanieCzyUsunąć", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Proszę potwierdzić..
        /// </summary>
        internal static string PytanieUsuwanieNaglowek {
            get {
                return ResourceManager.GetString("PytanieUsuwanieNaglowek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nie został wybrany żaden wykres. Usuwanie wykresu nie będzie realizowane..
        /// </summary>
        internal static string UswanieNieWybranyWykres {
            get {
                return ResourceManager.GetString("UswanieNieWybranyWykres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wykonanie wykresu nr={0}{1}... .
        /// </summary>
        internal static string WykonanieWykresu {
            get {
                return ResourceManager.GetString("WykonanieWykresu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wynik operacji..
        /// </summary>
        internal static string WynikOperacjiNaglowek {
            get {
                return ResourceManager.GetString("WynikOperacjiNaglowek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wyświetlanie wykresu nr={0}{1}... .
        /// </summary>
        internal static string WyswietlanieWykresu {
            get {
                return ResourceManager.GetString("WyswietlanieWykresu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zapis wykresu {0} zakończony powodzeniem.
        ///Pliki: 
        ///{1}
        ///{2}, które zostały zapisane w katalogu:
        ///{3}
        ///będzie moża udostępnić w ITS/GPE..
        /// </summary>
        internal static string ZapisWykresuNaglowek {
            get {
                return ResourceManager.GetString("ZapisWykresuNaglowek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zapisywanie wykresu {0}: {1}... .
        /// </summary>
        internal static string ZapisywanieWartosci {
            get {
                return ResourceManager.GetString("ZapisywanieWartosci", resourceCulture);
            }
        }
    }
}
