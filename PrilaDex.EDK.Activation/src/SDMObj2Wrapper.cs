/*
 * Wraps a licensing COM component whose only entry point is Cmd4, which takes a command name and
 * eight by-reference object slots and returns a value read as a success flag. Typed getters,
 * setters and status checks put their argument in, or read their result from, a fixed slot and
 * throw SecurException when the flag is false. The constructor creates the component and
 * subscribes to its OnCommand callback. Each callback is routed by command name to a private
 * handler that raises the matching .NET event and, for query callbacks, copies the handler's
 * answer back into a by-reference slot for the component to read.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Interop.SydaVia;

namespace PrilaDex.EDK.Activation
{
  /// <summary>
  /// Wraps the licence component's single command entry point, Cmd4, in typed getters, setters and
  /// commands, and turns the component's command callbacks into .NET events. Every call goes
  /// through sydaVia2, so it must be set before any member is used.
  /// </summary>
  internal class SDMObj2Wrapper : IDisposable
  {
    /// <summary>
    /// Created once in the constructor and never reassigned. All getters, setters, commands and
    /// status checks share this single instance, so settings written through setters are the state
    /// that later commands and checks act on.
    /// </summary>
    private SDMObj2 sydaVia2;

    public SDMObj2Wrapper()
    {
      // The OnCommand subscription is made right after creation, so callbacks the component raises
      // during the first command already reach the events below.
      sydaVia2 = new SDMObj2Class();
      sydaVia2.OnCommand += sydaVia2_OnCommand;
    }

    #region event support

    /// <summary>
    /// Each event is raised from the OnCommand dispatch. For query events, the handler fills the
    /// event args and the wrapper copies them into the component's slot. When nothing is
    /// subscribed, the slot is left as the component passed it.
    /// </summary>
    public event EventHandler<AcGetOwnerFirmNameEventArgs> AcGetOwnerFirmName;
    public event EventHandler<AcGetOwnerUserNameEventArgs> AcGetOwnerUserName;
    public event EventHandler<AcGetAppVerEventArgs> AcGetAppVer;
    public event EventHandler<AcGetAppFamilyEventArgs> AcGetAppFamily;
    public event EventHandler<AcGetIsAdminEventArgs> AcGetIsAdmin;
    public event EventHandler<AcGetFirmDataEventArgs> AcGetFirmData;
    public event EventHandler<AcSetFirmDataEventArgs> AcSetFirmData;
    public event EventHandler<AcGetSerialInfoEventArgs> AcGetSerialInfo;
    public event EventHandler<AcLockEventArgs> AcLock;
    public event EventHandler<AcUnLockEventArgs> AcUnLock;
    public event EventHandler<AcIsUsedEventArgs> AcIsUsed;
    public event EventHandler AcPostChangeLicence;
    public event EventHandler<GetDocPathEventArgs> GetDocPath;
    public event EventHandler<AcGetBlobEventArgs> AcGetBlob;
    public event EventHandler<AcSetBlobEventArgs> AcSetBlob;
    public event EventHandler<ForceCloseEventArgs> ForceClose;
    public event EventHandler AcSendRegister;
    public event EventHandler AcPostActive;
    #endregion

    #region Networking

    /// <summary>
    /// Every accessor here and in the later regions forwards a command name to GetString,
    /// SetString, GetInt, SetInt, GetBool or SetBool. The sent name does not always match the
    /// method name: GetAppPrefix sends "GetPrefix", GetSerialNumber sends "GetSerial",
    /// GetActivationCode sends "GetActiv" and ShowLicenceChange sends "ShowChangeLicence".
    /// </summary>
    public string GetAppVer()
    {
      return GetString("GetAppVer");
    }

    public void SetAppVer(string value)
    {
      SetString("SetAppVer", value);
    }

    public int GetRegKey()
    {
      return GetInt("GetRegKey");
    }

    public void SetRegKey(int value)
    {
      SetInt("SetRegKey", value);
    }

    public string GetAppName()
    {
      return GetString("GetAppName");
    }

    public void SetAppName(string value)
    {
      SetString("SetAppName", value);
    }

    public string GetAppPrefix()
    {
      return GetString("GetPrefix");
    }

    public void SetAppPrefix(string value)
    {
      SetString("SetPrefix", value);
    }

    public string GetSerialNumber()
    {
      return GetString("GetSerial");
    }

    public string GetSerialSec()
    {
      return GetString("GetSerialSec");
    }

    public void SetSerialNumber(string value)
    {
      SetString("SetSerial", value);
    }

    public string GetActivationCode()
    {
      return GetString("GetActiv");
    }

    public void SetActivationCode(string value)
    {
      SetString("SetActiv", value);
    }

    public string GetFirmName()
    {
      return GetString("GetFirmName");
    }

    public void SetFirmName(string value)
    {
      SetString("SetFirmName", value);
    }

    public string GetNIP()
    {
      return GetString("GetNIP");
    }

    public void SetNIP(string value)
    {
      SetString("SetNIP", value);
    }

    public bool GetNoMessage()
    {
      return GetBool("GetNoMessage");
    }

    public void SetNoMessage(bool value)
    {
      SetBool("SetNoMessage", value);
    }

    public bool GetNoCheck()
    {
      return GetBool("GetNoCheck");
    }

    public void SetNoCheck(bool value)
    {
      SetBool("SetNoCheck", value);
    }

    public bool GetNoCheckHK()
    {
      return GetBool("GetNoCheckHK");
    }

    public void SetNoCheckHK(bool value)
    {
      SetBool("SetNoCheckHK", value);
    }

    public string GetOwnerUserName()
    {
      return GetString("GetOwnerUserName");
    }

    public void SetOwnerUserName(string value)
    {
      SetString("SetOwnerUserName", value);
    }

    public string GetOwnerFirmName()
    {
      return GetString("GetOwnerFirmName");
    }

    public void SetOwnerFirmName(string value)
    {
      SetString("SetOwnerFirmName", value);
    }

    public string GetAppVersion()
    {
      return GetString("GetAppVersion");
    }

    public void SetAppVersion(string value)
    {
      SetString("SetAppVersion", value);
    }

    public string GetTitleMsgBox()
    {
      return GetString("GetTitleMsgBox");
    }

    public void SetTitleMsgBox(string value)
    {
      SetString("SetTitleMsgBox", value);
    }

    public int GetCRC()
    {
      return GetInt("GetCRC");
    }

    public void SetCRC(int value)
    {
      SetInt("SetCRC", value);
    }

    public int GetCRC2()
    {
      return GetInt("GetCRC2");
    }

    public void SetCRC2(int value)
    {
      SetInt("SetCRC2", value);
    }

    public int GetCRC3()
    {
      return GetInt("GetCRC3");
    }

    public void SetCRC3(int value)
    {
      SetInt("SetCRC3", value);
    }

    public int GetDecodeMode()
    {
      return GetInt("GetDecodeMode");
    }

    public void SetDecodeMode(int value)
    {
      SetInt("SetDecodeMode", value);
    }

    /// <summary>
    /// Because this parameterless method is named GetType, a call on a variable typed as this class
    /// returns the component's int and not a System.Type. A call through an object reference still
    /// reaches object.GetType.
    /// </summary>
    public int GetType()
    {
      return GetInt("GetType");
    }

    public void SetType(int value)
    {
      SetInt("SetType", value);
    }

    public string GetDir()
    {
      return GetString("GetDir");
    }

    public void SetDir(string value)
    {
      SetString("SetDir", value);
    }

    public string GetSubDir()
    {
      return GetString("GetSubDir");
    }

    public void SetSubDir(string value)
    {
      SetString("SetSubDir", value);
    }

    /// <summary>
    /// Unlike the other checks, the answer here is Cmd4's own return value rather than a slot, and
    /// a false result is returned instead of raising SecurException.
    /// </summary>
    private bool ExistLocal()
    {
      object par1 = null, par2 = null, par3 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null;
      return Convert.ToBoolean(sydaVia2.Cmd4("ExistLocal", ref par1, ref par2, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8));
    }

    /// <summary>
    /// Cmd4's return value only reports whether the command succeeded, and the answer itself is
    /// read from the third slot. If the component leaves that slot null or puts a non-bool there,
    /// the unboxing cast throws.
    /// </summary>
    public bool ExistSecurLocal()
    {
      object par1 = null, par2 = null;
      object par3 = null;
      object par4 = null, par5 = null, par6 = null, par7 = null, par8 = null;
      if (!Convert.ToBoolean(sydaVia2.Cmd4("ExistSecurLocal", ref par1, ref par2, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8)))
      {
        throw new SecurException(this);
      }
      return (bool)par3;
    }

    #endregion

    #region Application

    /// <summary>
    /// Create and Load go through Call, so a failed command surfaces as SecurException and no
    /// result value is read.
    /// </summary>
    public void Create()
    {
      Call("Create");
    }

    public void Load()
    {
      Call("Load");
    }

    #endregion

    #region Commands

    /// <summary>
    /// Each UI or action command sends its name with all slots null and only checks the success
    /// flag. ShowRegistation sends its name exactly as spelled, because the component matches
    /// commands by this string.
    /// </summary>
    public void SendProblem()
    {
      Call("SendProblem");
    }

    public void ShowStatus()
    {
      Call("ShowStatus");
    }

    public void ShowActivate()
    {
      Call("ShowActivate");
    }

    public void ShowChangeData()
    {
      Call("ShowChangeData");
    }

    public void ShowLicenceChange()
    {
      Call("ShowChangeLicence");
    }

    public void Upgrade()
    {
      Call("Upgrade");
    }

    public void ShowRegistation()
    {
      Call("ShowRegistation");
    }

    public void ShowReportProblem()
    {
      Call("ShowReportProblem");
    }

    #endregion

    #region Files and dirs

    public string GetExeInfo()
    {
      return GetString("GetExeInfo");
    }

    public void SetExeInfo(string value)
    {
      SetString("SetExeInfo", value);
    }

    public string GetExePath()
    {
      return GetString("GetExePath");
    }

    public void SetExePath(string value)
    {
      SetString("SetExePath", value);
    }

    public string GetFirmPath()
    {
      return GetString("GetFirmPath");
    }

    public void SetFirmPath(string value)
    {
      SetString("SetFirmPath", value);
    }

    public string GetLicInfo()
    {
      return GetString("GetLicInfo");
    }

    public void SetLicInfo(string value)
    {
      SetString("SetLicInfo", value);
    }

    #endregion

    #region Key properties

    public int GetFamily()
    {
      return GetInt("GetFamily");
    }

    public void SetFamily(int value)
    {
      SetInt("SetFamily", value);
    }

    public string GetFamilyName()
    {
      return GetString("GetFamilyName");
    }

    public void SetFamilyName(string value)
    {
      SetString("SetFamilyName", value);
    }

    public int GetUsersLimit()
    {
      return GetInt("GetUsersLimit");
    }

    public void SetUsersLimit(int value)
    {
      SetInt("SetUsersLimit", value);
    }

    public int GetAppLimit()
    {
      return GetInt("GetAppLimit");
    }

    public int GetDaysLimit()
    {
      return GetInt("GetDaysLimit");
    }

    public void SetDaysLimit(int value)
    {
      SetInt("SetDaysLimit", value);
    }

    public int GetFlag1()
    {
      return GetInt("GetFlag1");
    }

    public int GetFlag2()
    {
      return GetInt("GetFlag2");
    }

    public int GetFlag3()
    {
      return GetInt("GetFlag3");
    }

    public int GetFlag4()
    {
      return GetInt("GetFlag4");
    }

    public int GetFlag5()
    {
      return GetInt("GetFlag5");
    }

    public int GetFlag6()
    {
      return GetInt("GetFlag6");
    }

    #endregion

    #region Status

    /// <summary>
    /// Every status check follows the same pattern: the success flag comes back from Cmd4, and the
    /// answer is unboxed from the first slot. For example, a successful call whose first slot holds
    /// true returns true, while a false flag throws SecurException before the slot is read.
    /// </summary>
    public bool IsDemo()
    {
      object par1 = null, par2 = null, par3 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null;
      if (!Convert.ToBoolean(sydaVia2.Cmd4("IsDemo", ref par1, ref par2, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8)))
      {
        throw new SecurException(this);
      }
      return (bool)par1;
    }

    public bool IsEduk()
    {
      object par1 = null, par2 = null, par3 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null;
      if (!Convert.ToBoolean(sydaVia2.Cmd4("IsEduk", ref par1, ref par2, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8)))
      {
        throw new SecurException(this);
      }
      return (bool)par1;
    }

    public bool IsBeta()
    {
      object par1 = null, par2 = null, par3 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null;
      if (!Convert.ToBoolean(sydaVia2.Cmd4("IsBeta", ref par1, ref par2, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8)))
      {
        throw new SecurException(this);
      }
      return (bool)par1;
    }

    public bool IsDevelop()
    {
      object par1 = null, par2 = null, par3 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null;
      if (!Convert.ToBoolean(sydaVia2.Cmd4("IsDevelop", ref par1, ref par2, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8)))
      {
        throw new SecurException(this);
      }
      return (bool)par1;
    }

    public bool IsFull()
    {
      object par1 = null, par2 = null, par3 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null;
      if (!Convert.ToBoolean(sydaVia2.Cmd4("IsFull", ref par1, ref par2, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8)))
      {
        throw new SecurException(this);
      }
      return (bool)par1;
    }

    public bool IsInitialized()
    {
      object par1 = null, par2 = null, par3 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null;
      if (!Convert.ToBoolean(sydaVia2.Cmd4("IsInitialized", ref par1, ref par2, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8)))
      {
        throw new SecurException(this);
      }
      return (bool)par1;
    }

    /// <summary>
    /// The command string "IsAutorized" differs from the method name. The component looks it up by
    /// this exact text, so renaming it changes which command runs.
    /// </summary>
    public bool IsAuthorized()
    {
      object par1 = null, par2 = null, par3 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null;
      if (!Convert.ToBoolean(sydaVia2.Cmd4("IsAutorized", ref par1, ref par2, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8)))
      {
        throw new SecurException(this);
      }
      return (bool)par1;
    }

    public bool IsActivated()
    {
      object par1 = null, par2 = null, par3 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null;
      if (!Convert.ToBoolean(sydaVia2.Cmd4("IsActivated", ref par1, ref par2, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8)))
      {
        throw new SecurException(this);
      }
      return (bool)par1;
    }

    public bool IsExpired()
    {
      object par1 = null, par2 = null, par3 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null;
      if (!Convert.ToBoolean(sydaVia2.Cmd4("IsExpired", ref par1, ref par2, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8)))
      {
        throw new SecurException(this);
      }
      return (bool)par1;
    }

    public bool IsHardKey()
    {
      object par1 = null, par2 = null, par3 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null;
      if (!Convert.ToBoolean(sydaVia2.Cmd4("IsHardKey", ref par1, ref par2, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8)))
      {
        throw new SecurException(this);
      }
      return (bool)par1;
    }

    public bool IsLocalHardKey()
    {
      object par1 = null, par2 = null, par3 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null;
      if (!Convert.ToBoolean(sydaVia2.Cmd4("IsLocalHardKey", ref par1, ref par2, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8)))
      {
        throw new SecurException(this);
      }
      return (bool)par1;
    }

    #endregion

    #region new SydaVia2.0 additions

    /// <summary>
    /// The three inputs fill the first three slots and the verdict is read from the fourth. Given a
    /// serial, a code and a prefix, a successful call that leaves true in the fourth slot returns
    /// true, while a false flag throws SecurException whatever the verdict.
    /// </summary>
    public bool SerialVerify(string serialNumber, string activationCode, string appPrefix)
    {
      object par5 = null, par6 = null, par7 = null, par8 = null;
      object par2 = serialNumber, par3 = activationCode, par4_ = appPrefix, par9 = null;

      if (!Convert.ToBoolean(sydaVia2.Cmd4("SerialVerify", ref par2, ref par3, ref par4_, ref par9, ref par5, ref par6, ref par7, ref par8)))
      {
        throw new SecurException(this);
      }
      return (bool)par9;
    }

    /// <summary>
    /// Cmd4's return value is ignored here, so this method never raises SecurException. It can
    /// therefore be called after another wrapper call has failed. The error code is taken from the
    /// first slot and the message from the second.
    /// </summary>
    public void GetLastError(out int error, out string message)
    {
      error = 0;
      message = string.Empty;

      object par1 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null;
      object par2 = null;
      object par3 = null;

      sydaVia2.Cmd4("GetLastError", ref par2, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8, ref par1);

      // A null first slot makes the int unboxing throw, while a null second slot just yields a
      // null message.
      error = (int)par2;
      message = (string)par3;
    }

    /// <summary>
    /// The outputs start at -1 and are replaced by the first three slots once the command succeeds.
    /// If the command fails, SecurException is thrown and the caller gets no values.
    /// </summary>
    public void GetSecurVer(out int major, out int minor, out int tech)
    {
      major = minor = tech = -1;

      object par1 = null;
      object par2 = null;
      object par3 = null;
      // One non-null object fills all five remaining slots, so the last five positions of Cmd4
      // share a single reference.
      object par4 = new object();

      if (!Convert.ToBoolean(sydaVia2.Cmd4("GetSecurVer", ref par1, ref par2, ref par3, ref par4, ref par4, ref par4, ref par4, ref par4)))
      {
        throw new SecurException(this);
      }

      major = (int)par1;
      minor = (int)par2;
      tech = (int)par3;
    }

    /// <summary>
    /// ClearLastError uses Call, so it throws SecurException if the component reports failure.
    /// </summary>
    public void ClearLastError()
    {
      Call("ClearLastError");
    }
    /// <summary>
    /// The RaiseExc flag is read and written like every other bool setting, through GetBool and
    /// SetBool.
    /// </summary>
    public bool GetRaiseExc()
    {
      return GetBool("GetRaiseExc");
    }

    public void SetRaiseExc(bool value)
    {
      SetBool("SetRaiseExc", value);
    }

    public string GetUpgradeFrom()
    {
      return GetString("GetUpgradeFrom");
    }

    public void SetUpgradeFrom(string value)
    {
      SetString("SetUpgradeFrom", value);
    }
    #endregion

    #region custom
    /// <summary>
    /// Karta sends its command name through Call with no inputs or outputs.
    /// </summary>
    public void Karta()
    {
      Call("Karta");
    }
    #endregion

    #region private methods

    /// <summary>
    /// These helpers only fix the type parameter so that each public accessor stays a one-liner
    /// over GetValue and SetValue.
    /// </summary>
    private string GetString(string index)
    {
      return GetValue<string>(index);
    }

    private void SetString(string index, string value)
    {
      SetValue<string>(index, value);
    }

    private int GetInt(string index)
    {
      return GetValue<int>(index);
    }

    private void SetInt(string index, int value)
    {
      SetValue<int>(index, value);
    }

    private bool GetBool(string index)
    {
      return GetValue<bool>(index);
    }

    private void SetBool(string index, bool value)
    {
      SetValue<bool>(index, value);
    }

    /// <summary>
    /// The result is unboxed from the first slot after a successful call. Unboxing needs the exact
    /// type, so if the component returns a boxed short for an int getter, the cast throws
    /// InvalidCastException. A null slot gives null for string but throws for int or bool.
    /// </summary>
    private T GetValue<T>(string index)
    {
      if (index == null)
        throw new ArgumentNullException();

      object par2 = null, par3 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null, par9 = null;

      if (!Convert.ToBoolean(sydaVia2.Cmd4(index, ref par9, ref par2, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8)))
      {
        throw new SecurException(this);
      }
      // This cast runs only after the success check, so a SecurException takes precedence over any
      // cast failure.
      return (T)par9;
    }

    /// <summary>
    /// The value is boxed into the first slot and the other seven slots are null. Nothing is read
    /// back, so success is known only from the flag, and a false flag throws SecurException.
    /// </summary>
    private void SetValue<T>(string index, T value)
    {
      if (index == null)
        throw new ArgumentNullException();

      object par2 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null, par9 = null;

      object par3 = value;
      if (!Convert.ToBoolean(sydaVia2.Cmd4(index, ref par3, ref par2, ref par4, ref par5, ref par6, ref par7, ref par8, ref par9)))
      {
        throw new SecurException(this);
      }
    }

    /// <summary>
    /// No null check is made on index, unlike GetValue and SetValue. The six null locals fill all
    /// eight slots, with par3 and par4 passed again in the last two positions.
    /// </summary>
    private void Call(string index)
    {
      object par3 = null, par4 = null, par5 = null, par6 = null, par7 = null, par8 = null;

      if (!Convert.ToBoolean(sydaVia2.Cmd4(index, ref par3, ref par4, ref par5, ref par6, ref par7, ref par8, ref par3, ref par4)))
      {
        throw new SecurException(this);
      }
    }

    #endregion

    #region event handlers

    // event handler do sydaVia
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcGetAppFamily(ref object par1)
    {
      // Query handlers create empty event args, let subscribers fill them, then write the chosen
      // property into the by-reference slot. With several subscribers, the last one to set the
      // property decides the value the component sees.
      if (AcGetAppFamily != null)
      {
        AcGetAppFamilyEventArgs e = new AcGetAppFamilyEventArgs();
        AcGetAppFamily(this, e);
        par1 = e.AppFamily;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcGetOwnerUserName(ref object par1)
    {
      if (AcGetOwnerUserName != null)
      {
        AcGetOwnerUserNameEventArgs e = new AcGetOwnerUserNameEventArgs();
        AcGetOwnerUserName(this, e);
        par1 = e.OwnerUserName;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcGetOwnerFirmName(ref object par1)
    {
      if (AcGetOwnerFirmName != null)
      {
        AcGetOwnerFirmNameEventArgs e = new AcGetOwnerFirmNameEventArgs();
        AcGetOwnerFirmName(this, e);
        par1 = e.OwnerFirmName;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcGetAppVer(ref object par1)
    {
      if (AcGetAppVer != null)
      {
        AcGetAppVerEventArgs e = new AcGetAppVerEventArgs();
        AcGetAppVer(this, e);
        par1 = e.AppVer;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcGetIsAdmin(ref object par1)
    {
      if (AcGetIsAdmin != null)
      {
        AcGetIsAdminEventArgs e = new AcGetIsAdminEventArgs();
        AcGetIsAdmin(this, e);
        par1 = e.IsAdmin;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcGetFirmData(ref object par1, ref object par2)
    {
      // Firm data returns two values: the name in the first slot and the tax number in the second.
      if (AcGetFirmData != null)
      {
        AcGetFirmDataEventArgs e = new AcGetFirmDataEventArgs();
        AcGetFirmData(this, e);
        par1 = e.FirmName;
        par2 = e.FirmNIP;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcGetSerialInfo(ref object par1, ref object par2)
    {
      // Only the first slot is written here, and the second slot is passed back unchanged.
      if (AcGetSerialInfo != null)
      {
        AcGetSerialInfoEventArgs e = new AcGetSerialInfoEventArgs();
        AcGetSerialInfo(this, e);
        par1 = e.SerialInfo;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcSetFirmData(ref object par1, ref object par2)
    {
      // This is an inbound notification: values flow from the component's slots into the event
      // args. A non-string slot makes the cast throw, while a null slot passes through as null.
      if (AcSetFirmData != null)
      {
        string firmName = (string)par1;
        string firmNip = (string)par2;

        AcSetFirmDataEventArgs e = new AcSetFirmDataEventArgs(firmName, firmNip);
        AcSetFirmData(this, e);
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcLock(ref object par1)
    {
      // Lock, unlock and in-use queries each answer through the first slot with the flag a
      // subscriber sets on the args.
      if (AcLock != null)
      {
        AcLockEventArgs e = new AcLockEventArgs();
        AcLock(this, e);
        par1 = e.Locked;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcUnLock(ref object par1)
    {
      if (AcUnLock != null)
      {
        AcUnLockEventArgs e = new AcUnLockEventArgs();
        AcUnLock(this, e);
        par1 = e.UnLocked;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcIsUsed(ref object par1)
    {
      if (AcIsUsed != null)
      {
        AcIsUsedEventArgs e = new AcIsUsedEventArgs();
        AcIsUsed(this, e);
        par1 = e.IsUsed;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcPostChangeLicence()
    {
      // Notification callbacks without data raise a plain EventArgs and touch no slot.
      if (AcPostChangeLicence != null)
        AcPostChangeLicence(this, new EventArgs());
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcSendRegister()
    {
      if (AcSendRegister != null)
        AcSendRegister(this, new EventArgs());
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_GetDocPath(ref object par1)
    {
      if (GetDocPath != null)
      {
        GetDocPathEventArgs e = new GetDocPathEventArgs();
        GetDocPath(this, e);
        // The document path the subscriber provides goes back to the component through the first
        // slot.
        par1 = e.DocPath;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcGetBlob(ref object par1, ref object par2)
    {
      if (AcGetBlob != null)
      {
        // The blob goes back through the first slot and its size through the second. A subscriber
        // that leaves them unset returns the args' defaults.
        AcGetBlobEventArgs e = new AcGetBlobEventArgs();
        AcGetBlob(this, e);
        par1 = e.Blob;
        par2 = e.Size;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcSetBlob(ref object par1, ref object par2)
    {
      if (AcSetBlob != null)
      {
        // The "as" conversion turns a slot that is not a byte array into null, but the size uses a
        // direct cast, so a null or non-int second slot throws.
        byte[] blob = par1 as byte[];
        int size = (int)par2;
        AcSetBlobEventArgs e = new AcSetBlobEventArgs(blob, size);
        AcSetBlob(this, e);
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_ForceClose(ref object par1, ref object par2)
    {
      // Both slots are unboxed before the subscriber check, so a null or mismatched slot throws
      // even when no ForceClose handler is attached.
      int error = (int)par1;
      string message = (string)par2;

      if (ForceClose != null)
      {
        ForceClose(this, new ForceCloseEventArgs(error, message));
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_AcPostActive()
    {
      if (AcPostActive != null)
        AcPostActive(this, new EventArgs());
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void sydaVia2_OnCommand(ref object index,
      ref object par1, ref object par2, ref object par3,
      ref object par4, ref object par5, ref object par6)
    {
      // The callback name arrives boxed. Equals falls through to string's value comparison, which
      // is case-sensitive and ordinal. A null index throws NullReferenceException, and a name not
      // listed here is ignored with all slots unchanged. Only the first two data slots are ever
      // passed on, and the last four are never read or written.
      if (index.Equals("AcGetAppFamily"))
        sydaVia2_AcGetAppFamily(ref par1);
      else if (index.Equals("AcGetOwnerUserName"))
        sydaVia2_AcGetOwnerUserName(ref par1);
      else if (index.Equals("AcGetOwnerFirmName"))
        sydaVia2_AcGetOwnerFirmName(ref par1);
      else if (index.Equals("AcGetAppVer"))
        sydaVia2_AcGetAppVer(ref par1);
      else if (index.Equals("AcGetIsAdmin"))
        sydaVia2_AcGetIsAdmin(ref par1);
      else if (index.Equals("AcGetFirmData"))
        sydaVia2_AcGetFirmData(ref par1, ref par2);
      else if (index.Equals("AcSetFirmData"))
        sydaVia2_AcSetFirmData(ref par1, ref par2);
      else if (index.Equals("AcGetSerialInfo"))
        sydaVia2_AcGetSerialInfo(ref par1, ref par2);
      else if (index.Equals("AcLock"))
        sydaVia2_AcLock(ref par1);
      else if (index.Equals("AcUnLock"))
        sydaVia2_AcUnLock(ref par1);
      else if (index.Equals("AcIsUsed"))
        sydaVia2_AcIsUsed(ref par1);
      else if (index.Equals("AcPostChangeLicence"))
        sydaVia2_AcPostChangeLicence();
      else if (index.Equals("AcSendRegister"))
        sydaVia2_AcSendRegister();
      else if (index.Equals("GetDocPath"))
        sydaVia2_GetDocPath(ref par1);
      else if (index.Equals("AcGetBlob"))
        sydaVia2_AcGetBlob(ref par1, ref par2);
      else if (index.Equals("AcSetBlob"))
        sydaVia2_AcSetBlob(ref par1, ref par2);
      else if (index.Equals("ForceClose"))
        sydaVia2_ForceClose(ref par1, ref par2);
      else if (index.Equals("AcPostActive"))
        sydaVia2_AcPostActive();
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Dispose is implemented explicitly, so it can be reached only through an IDisposable
    /// reference. It leaves the component instance and its OnCommand subscription as they are.
    /// </summary>
    void IDisposable.Dispose()
    {
    }
    #endregion

  }
}
