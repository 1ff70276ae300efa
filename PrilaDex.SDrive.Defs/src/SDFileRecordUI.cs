using System;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// A record as the document lists and filters show it. The *_FieldName properties are the grid
	/// columns of FileListImportControl. A list row calculates its AcquireState; a filter bound
	/// holds the one it is given.
	/// </summary>
	public class SDFileRecordUI : SdFileRecord
	{
		private AcquireState acquireState;

		public SDFileRecordUI()
		{
			CalculatesAcquireState = true;
		}

		/// <summary>
		/// Copies the source, when there is one, with its acquire state.
		/// </summary>
		public SDFileRecordUI(SDFileRecordUI source)
			: base(source)
		{
			CalculatesAcquireState = true;
			if (source != null)
			{
				acquireState = source.acquireState;
				CalculatesAcquireState = source.CalculatesAcquireState;
				Netto = source.Netto;
				Brutto = source.Brutto;
			}
		}

		public SDFileRecordUI(SdFileRecord source)
			: base(source)
		{
			CalculatesAcquireState = true;
		}

		public Boolean CalculatesAcquireState { get; set; }

		/// <summary>
		/// Calculated: a record waiting for download, or whose content the drive did not have, is
		/// ReadyToDownloadServerDocError, any other None. Setting it stops the calculation.
		/// </summary>
		public AcquireState AcquireState
		{
			get
			{
				if (!CalculatesAcquireState)
					return acquireState;

				return InternalState == (Int16)SDrive.Defs.InternalState.Downloading || InternalState == (Int16)SDrive.Defs.InternalState.NotExistInStore
					? AcquireState.ReadyToDownloadServerDocError
					: AcquireState.None;
			}
			set
			{
				acquireState = value;
				CalculatesAcquireState = false;
			}
		}

		public CardIndexState CardIndexState
		{
			get { return (CardIndexState)CardIndex; }
			set { CardIndex = (Int16)value; }
		}

		public Decimal Netto { get; set; }

		public Decimal Brutto { get; set; }

		public String DocumentKind_FieldName => ((DocumentKind)DocumentKind).GetDesctiption();

		public String DocumentNumber_FieldName => DocumentNumber;

		public DateTime DocumentDate_FieldName => DocumentDate.Date;

		public DateTime FileCreationDate_FieldName => FileCreationDate.Date;

		public Boolean ElectronicForm_FieldName => HasElectronicForm;

		public String State_FieldName => ((DocumentState)State).GetDesctiption();

		public String Received_FieldName => AcceptedVersion == Version ? "Tak" : "Nie";

		public String AcquireStateDescription_FieldName => AcquireState.GetDesctiption();

		public String CardIndexStateDescription_FieldName => CardIndexState.GetDesctiption();
	}
}
