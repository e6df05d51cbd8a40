/*
 * Holds one product license key with its type, source, product and registration flags. Clear
 * resets it, and MemberwiseCopy copies another license in, falling back to Clear on null. Every
 * property is XmlIgnore, so XmlSerializer writes no property values for it.
 */
using System;


namespace Identity.Product.Services.Model 
{ 
	public sealed class License
	{
		public enum KeyTypeEnum
		{
			Evaluation,
			SingleUser,
			MultiUser,
			Academic
		}

		public enum KeySourceEnum
		{
			Invalid,
			ObsaDex,
			CompactDisc
		}

		[System.Xml.Serialization.XmlIgnore]
		public string Key 
		{ 
			get; 
			set;
		}

		[System.Xml.Serialization.XmlIgnore]
		public KeyTypeEnum KeyType 
		{ 
			get; 
			set; 
		}

		[System.Xml.Serialization.XmlIgnore]
		public KeySourceEnum KeySource 
		{ 
			get; 
			set;
		}

		[System.Xml.Serialization.XmlIgnore]
		public int ProductId
		{ 
			get; 
			set; 
		}

		[System.Xml.Serialization.XmlIgnore]
		public string ProductVersion
		{ 
			get; 
			set;
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool KeyRegistered
		{ 
			get; 
			set;
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool IsCounterfeitKey 
		{ 
			get; 
			set;
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool RetrieveKeyPending
		{ 
			get; 
			set;
		}

		/// <summary>
		/// Resets six properties to defaults; IsCounterfeitKey and RetrieveKeyPending keep their
		/// current values.
		/// </summary>
		public void Clear()
		{ 
			Key = String.Empty; 
			KeyType = KeyTypeEnum.Evaluation; 
			KeySource = KeySourceEnum.Invalid; 
			KeyRegistered = false;
			ProductId = 0;
			ProductVersion = String.Empty; 
		}

		/// <summary>
		/// A null copy clears instead. Otherwise the same six properties as Clear are copied, so
		/// the two flags Clear skips are not copied either.
		/// </summary>
		public void MemberwiseCopy( License copy )
		{ if( copy == null ) { Clear(); }
		else{ Key = copy.Key; KeyType = copy.KeyType; KeySource = copy.KeySource; KeyRegistered = copy.KeyRegistered;
		ProductId = copy.ProductId; ProductVersion = copy.ProductVersion; } }
	} 
} 
