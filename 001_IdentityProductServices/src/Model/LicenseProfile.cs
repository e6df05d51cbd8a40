/*
 * Holds registration, lost-key and trial state around a License. Every member is virtual so a
 * subclass can redirect it, and only License is left for XmlSerializer to write.
 */
using System.Xml.Serialization;

namespace Identity.Product.Services.Model
{
	public class LicenseProfile
    {
		[XmlIgnore] public virtual bool IsRegistered 
		{ 
			get; 
			set;
		}
		
		[XmlIgnore] 
		public virtual bool CanFindLostKey 
		{ 
			get; 
			set;
		}

		public virtual License License { get; set; } 
			= new License();

		[XmlIgnore] 
		public virtual int TrialLength 
		{ 
			get; 
			set; 
		}
		
		[XmlIgnore] 
		public virtual int TrialDaysLeft
		{
			get; 
			set;
		}

		[XmlIgnore] 
		public virtual bool TrialIsExtended 
		{ 
			get; 
			set;
		}
		
		[XmlIgnore] 
		public virtual int TrialExtensionDays
		{
			get; 
			set;
		}
	}
}
