/*
 * Exposes a licensing component through .NET properties, methods and events by delegating
 * everything to one SDMObj2Wrapper instance created with the object. Properties keep no local
 * copy: every get and set goes straight to the wrapper, so a value is whatever the wrapper returns
 * at that moment. The constructor subscribes to the wrapper's events and re-raises them as this
 * class's events with itself as sender, converting the argument types in both directions. Values
 * that subscribers set are copied back into the wrapper's arguments. A derived class such as
 * EDKSecurObject sets the properties first and then calls Exists, Create and Load.
 */
using System;

namespace PrilaDex.EDK.Activation 
{ 
	/// <summary>
	/// Klasa wrapper udostępniająca funkcjonalność komponentu OCX jako klasa .Net
	/// </summary>
	public class LocalSecur
	{
        /// <summary>
        /// Each instance has one wrapper, created during construction and not reassigned anywhere
        /// in this class, so all properties, methods and events of the object work on the same
        /// component.
        /// </summary>
        private SDMObj2Wrapper wrapper = new SDMObj2Wrapper();

        /// <summary>
        /// Zdarzenie pojawiające się w momencie uzyskania dostępu do uprawnień administratora systemu.
        /// </summary>
        public event System.EventHandler<GetIsAdminEventArgs> GetIsAdmin;

        /// <summary>
        /// Zdarzenie pojawiające się w momencie zakończenia działania aplikacji.
        /// </summary>
        public event System.EventHandler<ForceCloseEventArgs> ForceClose;

        /// <summary>
        /// Zdarzenie pojawiające się, gdy aktywacja zakończy się powodzeniem.
        /// </summary>
        public event System.EventHandler PostActive;

        /// <summary>
        /// Wysyła rejestrację na serwer.
        /// </summary>
        public event System.EventHandler SendRegister;

        /// <summary>
        /// Zdarzenie występuje podczas odczytywania danych firmy.
        /// </summary>
        public event System.EventHandler<GetFirmDataEventArgs> GetFirmData;

        /// <summary>
        /// Zdarzenie występuje podczas zapisywania danych firmy.
        /// </summary>
        public event System.EventHandler<SetFirmDataEventArgs> SetFirmData;

        /// <summary>
        /// Zdarzenie wywoływane podczas pobierania dodatkowych informacji o wersji.
        /// </summary>
        public event System.EventHandler<GetSerialInfoEventArgs> GetSerialInfo;

        /// <summary>
        /// Inicjalizuje nowe wystąpienie klasy.
        /// </summary>
        public LocalSecur()
        {
            // These subscriptions are made once and never removed, so the wrapper keeps a
            // reference to this object for as long as it keeps its handlers.
            this.wrapper.AcGetIsAdmin += new EventHandler<AcGetIsAdminEventArgs>(wrapper_AcGetIsAdmin);
            this.wrapper.ForceClose += new EventHandler<ForceCloseEventArgs>(wrapper_ForceClose);
            this.wrapper.AcPostActive += new EventHandler(wrapper_AcPostActive);
            this.wrapper.AcSendRegister += new EventHandler(wrapper_AcSendRegister);
            this.wrapper.AcGetFirmData += new EventHandler<AcGetFirmDataEventArgs>(wrapper_AcGetFirmData);
            this.wrapper.AcSetFirmData += new EventHandler<AcSetFirmDataEventArgs>(wrapper_AcSetFirmData);
            this.wrapper.AcGetSerialInfo += new EventHandler<AcGetSerialInfoEventArgs>(wrapper_AcGetSerialInfo);
        }
        /// <summary>
        /// Pobiera oraz ustawia nazwę aplikacji podanej w komponencie PrilaDex.EDK.Activation.LocalSecur.
        /// </summary>
        [System.ComponentModel.Category("Application")]
        public string AppName
        {
            get
            {
                // Every property follows this pattern: the getter calls the matching Get or Is
                // method of the wrapper and the setter calls the matching Set method. There are no
                // checks, defaults or caching in this class.
                return this.wrapper.GetAppName();
            }
            set
            {
                // EDKSecurObject sets this from AppSymbols.APP_NAME and then reads it back to fill
                // TitleMsgBox, so the title depends on this setter running first.
                this.wrapper.SetAppName(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia prefiks aplikacji podanej w komponencie PrilaDex.EDK.Activation.LocalSecur.
        /// </summary>
        [System.ComponentModel.Category("Application")]
        public string AppPrefix
        {
            get
            {
                // EDKSecurObject reads this getter to fill SubDir, so in that setup the prefix and
                // the subdirectory hold the same text.
                return this.wrapper.GetAppPrefix();
            }
            set
            {
                this.wrapper.SetAppPrefix(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia wersję aplikacji podanej w komponencie PrilaDex.EDK.Activation.LocalSecur.
        /// </summary>
        [System.ComponentModel.Category("Application")]
        public string AppVer
        {
            get
            {
                // EDKSecurObject reads this value back to fill AppVersion, so both end up with the
                // text of AppSymbols.APP_VERSION.
                return this.wrapper.GetAppVer();
            }
            set
            {
                this.wrapper.SetAppVer(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia nazwę firmy.
        /// </summary>
        [System.ComponentModel.Category("Firm")]
        [System.ComponentModel.DisplayName("Name")]
        public string FirmName
        {
            get
            {
                // Read and written directly on the wrapper. The GetFirmData and SetFirmData events
                // below are a separate path through which the component asks subscribers for, or
                // hands them, the same kind of data.
                return this.wrapper.GetFirmName();
            }
            set
            {
                this.wrapper.SetFirmName(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia numer NIP firmy.
        /// </summary>
        [System.ComponentModel.Category("Firm")]
        [System.ComponentModel.DisplayName("NIP")]
        public string FirmNIP
        {
            get
            {
                // Reads and writes the tax number through the wrapper's GetNIP and SetNIP methods.
                return this.wrapper.GetNIP();
            }
            set
            {
                this.wrapper.SetNIP(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia numer seryjny.
        /// </summary>
        [System.ComponentModel.Category("Activation")]
        public string SerialNumber
        {
            get
            {
                // EDKSecurObject sets this to the part before the backslash of the serial read
                // from install.ini, or of the demo serial.
                return this.wrapper.GetSerialNumber();
            }
            set
            {
                this.wrapper.SetSerialNumber(value);
            }
        }
        /// <summary>
        /// Pobiera szyfrowanie dla numeru seryjnego.
        /// </summary>
        public string SerialSec
        {
            get
            {
                // Read-only here, because only a getter is provided.
                return this.wrapper.GetSerialSec();
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia kod aktywacji.
        /// </summary>
        [System.ComponentModel.Category("Activation")]
        public string ActivationCode
        {
            get
            {
                return this.wrapper.GetActivationCode();
            }
            set
            {
                // EDKSecurObject sets this to the part after the backslash of the same serial it
                // uses for SerialNumber.
                this.wrapper.SetActivationCode(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia numer klucza rejestracyjnego.
        /// </summary>
        [System.ComponentModel.Category("Storage")]
        public int RegKey
        {
            get
            {
                // EDKSecurObject writes 1 here before Exists, Create and Load are called.
                return this.wrapper.GetRegKey();
            }
            set
            {
                this.wrapper.SetRegKey(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia typ zgłoszenia.
        /// </summary>
        [System.ComponentModel.Category("Storage")]
        public int Type
        {
            get
            {
                return this.wrapper.GetType();
            }
            set
            {
                // EDKSecurObject writes 4 here before Exists, Create and Load are called.
                this.wrapper.SetType(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia katalog lokalny.
        /// </summary>
        [System.ComponentModel.Category("Storage")]
        public string Dir
        {
            get
            {
                return this.wrapper.GetDir();
            }
            set
            {
                // EDKSecurObject writes AppSymbols.APP_DIR here.
                this.wrapper.SetDir(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia podkatalog lokalny.
        /// </summary>
        [System.ComponentModel.Category("Storage")]
        public string SubDir
        {
            get
            {
                return this.wrapper.GetSubDir();
            }
            set
            {
                // EDKSecurObject writes the application prefix here.
                this.wrapper.SetSubDir(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia dostępne stanowiska.
        /// </summary>
        [System.ComponentModel.Category("Limits")]
        public int UsersLimit
        {
            get
            {
                // Passes the number straight through, so any range limits are those of the
                // wrapper.
                return this.wrapper.GetUsersLimit();
            }
            set
            {
                this.wrapper.SetUsersLimit(value);
            }
        }
        /// <summary>
        /// Oznacza dostępność do tego produktu (diagram uzyskany w procedurze TMakeSDMObj).
        /// </summary>
        [System.ComponentModel.Category("Limits")]
        public int AppLimit
        {
            get
            {
                // Read-only here, because only a getter is provided.
                return this.wrapper.GetAppLimit();
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia limity czasowe.
        /// </summary>
        [System.ComponentModel.Category("Limits")]
        public int TimeLimit
        {
            get
            {
                // The property name differs from the wrapper's: TimeLimit reads and writes the
                // wrapper's DaysLimit value.
                return this.wrapper.GetDaysLimit();
            }
            set
            {
                this.wrapper.SetDaysLimit(value);
            }
        }
        /// <summary>
        /// Gets the value that determines whether the current object is initialized.
        /// </summary>
        [System.ComponentModel.Category("Status")]
        public bool Initialized
        {
            get
            {
                // This and the other status flags below are read-only and are queried from the
                // wrapper on every access, never stored in this class.
                return this.wrapper.IsInitialized();
            }
        }
        /// <summary>
        /// Pobiera wartość określającą, czy aplikacja została zarejestrowana na serwerze.
        /// </summary>
        [System.ComponentModel.Category("Status")]
        public bool Authorized
        {
            get
            {
                return this.wrapper.IsAuthorized();
            }
        }
        /// <summary>
        /// Pobiera wartość określającą, czy aplikacja została aktywowana.
        /// </summary>
        [System.ComponentModel.Category("Status")]
        public bool Activated
        {
            get
            {
                // Read fresh on every access, like the other status flags, so it gives the
                // wrapper's answer at the moment of the call.
                return this.wrapper.IsActivated();
            }
        }
        /// <summary>
        /// Pobiera wartość określającą, czy czas aktywacji jest ograniczony.
        /// </summary>
        [System.ComponentModel.Category("Status")]
        public bool Expired
        {
            get
            {
                return this.wrapper.IsExpired();
            }
        }
        /// <summary>
        /// Pobiera wartość określającą, czy aplikacja działa w wersji demonstracyjnej.
        /// </summary>
        [System.ComponentModel.Category("Is...")]
        public bool Demo
        {
            get
            {
                // eDeklaracjeActivation.IsTestMode returns true when either this flag or Eduk is
                // set.
                return this.wrapper.IsDemo();
            }
        }
        /// <summary>
        /// Pobiera wartość określającą, czy aplikacja działa w wersji EDUKACYJNEJ.
        /// </summary>
        [System.ComponentModel.Category("Is...")]
        public bool Eduk
        {
            get
            {
                // The second flag used by eDeklaracjeActivation.IsTestMode.
                return this.wrapper.IsEduk();
            }
        }
        /// <summary>
        /// Pobiera wartość określającą, czy aplikacja działa w wersji beta.
        /// </summary>
        [System.ComponentModel.Category("Is...")]
        public bool Beta
        {
            get
            {
                return this.wrapper.IsBeta();
            }
        }
        /// <summary>
        /// Pobiera wartość określającą, czy aplikacja działa w trybie rozwojowym.
        /// </summary>
        [System.ComponentModel.Category("Is...")]
        public bool Develop
        {
            get
            {
                return this.wrapper.IsDevelop();
            }
        }
        /// <summary>
        /// Pobiera wartość określającą, czy aplikacja działa w wersji pełnej.
        /// </summary>
        [System.ComponentModel.Category("Is...")]
        public bool Full
        {
            get
            {
                return this.wrapper.IsFull();
            }
        }
        /// <summary>
        /// Pobiera wartość określającą, czy aplikacja wykorzystuje KSS.
        /// </summary>
        [System.ComponentModel.Category("Is...")]
        public bool HardKey
        {
            get
            {
                // This and LocalHardKey are separate wrapper queries, and neither is derived from
                // the other here.
                return this.wrapper.IsHardKey();
            }
        }
        /// <summary>
        /// Pobiera wartość określającą, czy aplikacja wykorzystuje lokalny KSS.
        /// </summary>
        [System.ComponentModel.Category("Is...")]
        public bool LocalHardKey
        {
            get
            {
                return this.wrapper.IsLocalHardKey();
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia rodzinę aplikacji.
        /// </summary>
        [System.ComponentModel.Category("Karta")]
        public int Family
        {
            get
            {
                // EDKSecurObject sets Family to 5 and FamilyName to "Other".
                return this.wrapper.GetFamily();
            }
            set
            {
                this.wrapper.SetFamily(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia nazwę rodziny aplikacji.
        /// </summary>
        [System.ComponentModel.Category("Karta")]
        public string FamilyName
        {
            get
            {
                return this.wrapper.GetFamilyName();
            }
            set
            {
                this.wrapper.SetFamilyName(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia wyszczególnienie modułu dla wersji aplikacji.
        /// </summary>
        [System.ComponentModel.Category("Karta")]
        public string AppVersion
        {
            get
            {
                // EDKSecurObject sets this to the value it has just written into AppVer.
                return this.wrapper.GetAppVersion();
            }
            set
            {
                this.wrapper.SetAppVersion(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia tytuł komunikatu.
        /// </summary>
        [System.ComponentModel.Category("Karta")]
        public string TitleMsgBox
        {
            get
            {
                // EDKSecurObject sets this to the value it has just written into AppName.
                return this.wrapper.GetTitleMsgBox();
            }
            set
            {
                this.wrapper.SetTitleMsgBox(value);
            }
        }
        /// <summary>
        /// Pobiera informację o programie wykonywalnym.
        /// </summary>
        [System.ComponentModel.Category("Karta")]
        public string ExeInfo
        {
            get
            {
                // EDKSecurObject sets this to the executable file name without its extension.
                return this.wrapper.GetExeInfo();
            }
            set
            {
                this.wrapper.SetExeInfo(value);
            }
        }
        /// <summary>
        /// Pobiera wartość informującą o lokalizacji programu wykonywalnego.
        /// </summary>
        [System.ComponentModel.Category("Karta")]
        public string ExePath
        {
            get
            {
                // EDKSecurObject sets this to the running path it resolved from the registry or
                // the entry assembly.
                return this.wrapper.GetExePath();
            }
            set
            {
                this.wrapper.SetExePath(value);
            }
        }
        /// <summary>
        /// Dane firmy - 2015-03-03.
        /// </summary>
        [System.ComponentModel.Category("Karta")]
        public string FirmPath
        {
            get
            {
                return this.wrapper.GetFirmPath();
            }
            set
            {
                this.wrapper.SetFirmPath(value);
            }
        }
        /// <summary>
        /// Pobiera wartość informującą o licencji.
        /// </summary>
        [System.ComponentModel.Category("Karta")]
        public string LicenceInfo
        {
            get
            {
                // The property name differs from the wrapper's: LicenceInfo reads and writes the
                // wrapper's LicInfo value.
                return this.wrapper.GetLicInfo();
            }
            set
            {
                this.wrapper.SetLicInfo(value);
            }
        }
        /// <summary>
        /// Pobiera wartość informującą o właścicielu lisencji (osoba).
        /// </summary>
        [System.ComponentModel.Category("Karta")]
        public string OwnerUserName
        {
            get
            {
                // OwnerUserName and OwnerFirmName are separate wrapper values, and neither is
                // filled from FirmName here.
                return this.wrapper.GetOwnerUserName();
            }
            set
            {
                this.wrapper.SetOwnerUserName(value);
            }
        }
        /// <summary>
        /// Pobiera wartość informującą o właścicielu lisencji (firma).
        /// </summary>
        [System.ComponentModel.Category("Karta")]
        public string OwnerFirmName
        {
            get
            {
                return this.wrapper.GetOwnerFirmName();
            }
            set
            {
                this.wrapper.SetOwnerFirmName(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia wartość określającą, czy komunikat został wyświetlony.
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        public bool NoMessage
        {
            get
            {
                // EDKSecurObject sets this to true as the first step of configuring the component.
                return this.wrapper.GetNoMessage();
            }
            set
            {
                this.wrapper.SetNoMessage(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia wartość określającą, czy kontrolki wyświetlają komunikaty typu "Dostęp do programu zabroniony".
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        public bool NoCheck
        {
            get
            {
                // NoCheck and NoCheckHK are independent switches, and setting one does not change
                // the other in this class.
                return this.wrapper.GetNoCheck();
            }
            set
            {
                this.wrapper.SetNoCheck(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia wartość określającą, czy kontrolki wyświetlają komunikaty typu "Brak lub zły KSS".
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        public bool NoCheckHK
        {
            get
            {
                return this.wrapper.GetNoCheckHK();
            }
            set
            {
                this.wrapper.SetNoCheckHK(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia sposób szyfrowania, który ułatwia odszyfrowanie licencji przez oprogramowanie. Ustawienie do 0 wyłącza jakiekolwiek szyfrowanie.
        /// </summary>
        [System.ComponentModel.Category("Decode")]
        [System.ComponentModel.DisplayName("Mode")]
        public int DecodeMode
        {
            get
            {
                return this.wrapper.GetDecodeMode();
            }
            set
            {
                this.wrapper.SetDecodeMode(value);
            }
        }
        /// <summary>
        /// Pobiera oraz ustawia kod sumy kontrolnej.
        /// </summary>
        [System.ComponentModel.Category("Decode")]
        public int CRC
        {
            get
            {
                // CRC, CRC2 and CRC3 each map to their own pair of wrapper methods, and no value
                // is derived from another here.
                return this.wrapper.GetCRC();
            }
            set
            {
                this.wrapper.SetCRC(value);
            }
        }
        [System.ComponentModel.Category("Decode")]
        public int CRC2
        {
            get
            {
                return this.wrapper.GetCRC2();
            }
            set
            {
                this.wrapper.SetCRC2(value);
            }
        }
        [System.ComponentModel.Category("Decode")]
        public int CRC3
        {
            get
            {
                return this.wrapper.GetCRC3();
            }
            set
            {
                this.wrapper.SetCRC3(value);
            }
        }
        /// <summary>
        /// Weryfikuje numer seryjny i kod aktywacji dla danego produktu.
        /// </summary>
        /// <param name="serialNumebr">Numer seryjny.</param>
        /// <param name="activationCode">Kod aktywacji.</param>
        /// <param name="appPrefix">Prefiks aplikacji.</param>
        /// <returns>True, gdy numer seryjny i kod aktywacji dla danego produktu są zgodne.</returns>
        public bool Validate(string serialNumebr, string activationCode, string appPrefix)
        {
            // The three arguments go straight to the wrapper's SerialVerify, and its answer is
            // returned unchanged. No property of this object is read or changed.
            return this.wrapper.SerialVerify(serialNumebr, activationCode, appPrefix);
        }
        /// <summary>
        /// Sprawdza, czy istnieją informacje o zaległej rejestracji.
        /// </summary>
        /// <returns>True, jeśli istnieją informacje o zaległej rejestracji, w przeciwnym wypadku false.</returns>
        public bool Exists()
        { 
            // EDKSecurObject calls this first and calls Create only when it returns false, then
            // calls Load in both cases.
            return this.wrapper.ExistSecurLocal(); 
        } 
        /// <summary>
        /// Tworzy informację o zaległej rejestracji
        /// </summary>
        public void Create()
        { 
            // Called by EDKSecurObject only after Exists has returned false.
            this.wrapper.Create(); 
        } 
        /// <summary>
        /// Wczytuje informację o zaległej rejestracji.
        /// </summary>
        public void Load()
        { 
            // Called by EDKSecurObject after the properties are set, whether or not Create ran.
            this.wrapper.Load(); 
        } 
        /// <summary>
        /// Wyświetla okno z informacjami o statusie ważności zarejestrowanej licencji.
        /// </summary>
        public void ShowStatus()
        { 
            // This and the other Show methods below only ask the wrapper to open its dialog, and
            // they return nothing to the caller.
            this.wrapper.ShowStatus(); 
        } 
        /// <summary>
        /// Wyświetla okno dialogowe służące do zmiany licencji.
        /// </summary>
        public void ShowLicenceChange()
        { 
            this.wrapper.ShowLicenceChange(); 
        } 
        /// <summary>
        /// Wyświetla okno dialogowe w celu zmiany danych firmy.
        /// </summary>
        public void ShowChangeData()
        {
            this.wrapper.ShowChangeData();
        }
        /// <summary>
        /// Wyświetla okno dialogowe w celu aktywacji programu.
        /// </summary>
        public void ShowActivate()
        {
            this.wrapper.ShowActivate(); 
        } 
        /// <summary>
        /// Wysyła opis problemu do producenta.
        /// </summary>
        public void SendProblem()
        { 
            this.wrapper.SendProblem(); 
        }
        /// <summary>
        /// Wyświetla okno pozwalające zawiadomić o wykrytym problemie i wysłać go do producenta.
        /// </summary>
        public void ShowReportProblem()
        { 
            this.wrapper.ShowReportProblem(); 
        }
        /// <summary>
        /// Wyświetla okno dialogowe służące do tworzenia karty aktywacyjnej.
        /// </summary>
        public void Karta()
        { 
            // EDKSecurObject calls this from its SendRegister handler, so the card dialog can open
            // in response to a component event.
            this.wrapper.Karta();
        }

        #region Events
        private void wrapper_AcSendRegister(object sender, EventArgs e)
        {
            // Each forwarder first checks for subscribers, and with none the wrapper's event has
            // no effect. When there are subscribers, the event is re-raised with this object as
            // sender instead of the wrapper.
            if (this.SendRegister != null)
            {
                this.SendRegister(this, e);
            }
        }

        private void wrapper_AcPostActive(object sender, EventArgs e)
        {
            if (this.PostActive != null)
            {
                this.PostActive(this, e);
            }
        }

        private void wrapper_ForceClose(object sender, ForceCloseEventArgs e)
        {
            if (this.ForceClose != null)
            {
                // Only forwards the request. Ending the application is left to subscribers such as
                // EDKSecurObject.
                this.ForceClose(this, e);
            }
        }

        void wrapper_AcGetIsAdmin(object sender, AcGetIsAdminEventArgs e)
        {
            // With no subscriber, e.IsAdmin is left as the wrapper set it. Otherwise it gets the
            // value from a fresh GetIsAdminEventArgs, which is false unless a handler sets it, and
            // with several handlers the last write wins.
            if (this.GetIsAdmin != null)
            {
                GetIsAdminEventArgs args = new GetIsAdminEventArgs();
                this.GetIsAdmin(this, args);
                e.IsAdmin = args.IsAdmin;
            }
        }
        
        private void wrapper_AcGetFirmData(object sender, AcGetFirmDataEventArgs e)
        {
            if (this.GetFirmData != null)
            {
                // The fresh arguments start with null fields, so subscribers that set nothing
                // cause null name and NIP to be written back to the wrapper.
                GetFirmDataEventArgs args = new GetFirmDataEventArgs();
                this.GetFirmData(this, args);
                e.FirmName = args.FirmName;
                e.FirmNIP = args.FirmNIP;
            }
        }

        private void wrapper_AcSetFirmData(object sender, AcSetFirmDataEventArgs e)
        {
            if (this.SetFirmData != null)
            {
                // Data flows the other way here: the wrapper's values are handed to subscribers in
                // a read-only object, and nothing is copied back.
                SetFirmDataEventArgs args = new SetFirmDataEventArgs(e.FirmName, e.FirmNIP);
                this.SetFirmData(this, args);
            }
        }

        private void wrapper_AcGetSerialInfo(object sender, AcGetSerialInfoEventArgs e)
        {
            if (this.GetSerialInfo != null)
            {
                GetSerialInfoEventArgs args = new GetSerialInfoEventArgs();
                this.GetSerialInfo(this, args);
                // A subscriber's null is copied as is, and the default texts below are used only
                // when there is no subscriber.
                e.SerialInfo = args.SerialInfo;
            }
            else
            {
                // The value from GetFlag3 chooses between the two built-in texts, and 0 selects
                // the one naming a single product line.
                if (this.wrapper.GetFlag3() == 0)
                {
                    e.SerialInfo = "Współpracuje z aplikacjami Lorvomex Start";
                }
                else
                {
                    e.SerialInfo = "Współpracuje z aplikacjami Lorvomex i  Lorvomex Start";
                }
            }
        }
        #endregion 
	} 
}
