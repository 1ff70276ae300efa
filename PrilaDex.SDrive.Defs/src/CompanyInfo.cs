/*
 * Holds a company's NIP and name as an object that can be bound, through INotifyPropertyChanged.
 */
using System;
using System.ComponentModel;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// Company known to the drive; each setter raises PropertyChanged only when the value changes.
	/// </summary>
	public class CompanyInfo : INotifyPropertyChanged
	{
		private String nip;
		private String name;

		public event PropertyChangedEventHandler PropertyChanged;

		public CompanyInfo()
		{
		}

		/// <summary>
		/// Assigns the fields directly, so construction raises no PropertyChanged.
		/// </summary>
		public CompanyInfo(String nip, String name)
		{
			this.nip = nip;
			this.name = name;
		}

		public String NIP
		{
			get { return nip; }
			set
			{
				// String inequality compares values, so assigning an equal string raises nothing.
				// Null and empty count as different values.
				if (nip != value)
				{
					nip = value;
					NotifyPropertyChanged("NIP");
				}
			}
		}

		public String Name
		{
			get { return name; }
			set
			{
				if (name != value)
				{
					name = value;
					NotifyPropertyChanged("Name");
				}
			}
		}

		protected void NotifyPropertyChanged(String propertyName)
		{
			// With no subscribers the null-conditional call does nothing.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
