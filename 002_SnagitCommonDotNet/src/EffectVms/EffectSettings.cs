/*
 * Base view model for the settings of one image effect, with one subclass per effect. The
 * XmlInclude list lets XmlSerializer read and write any listed subclass where an EffectSettings is
 * declared. Clone makes a shallow copy, which subclasses with mutable reference members override
 * to copy deeper. EffectType works out the effect kind from the runtime subclass.
 * KeepControlOpenCommand is runtime-only state that is left out of serialization.
 */
using System;
using System.Xml.Serialization;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>
	/// Each subclass must appear here, or XmlSerializer rejects an instance of it held through an
	/// EffectSettings reference.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(EffectSettingsBorder))]
	[XmlInclude(typeof(EffectSettingsFilter))]
	[XmlInclude(typeof(EffectSettingsPerspectiveShear))]
	[XmlInclude(typeof(EffectSettingsSpotlightMagnify))]
	[XmlInclude(typeof(EffectSettingsImageResolution))]
	[XmlInclude(typeof(EffectSettingsPageCurl))]
	[XmlInclude(typeof(EffectSettingsScale))]
	[XmlInclude(typeof(EffectSettingsRotation))]
	[XmlInclude(typeof(EffectSettingsColorAdjustment))]
	[XmlInclude(typeof(EffectSettingsColorReplacement))]
	[XmlInclude(typeof(EffectSettingsCaption))]
	[XmlInclude(typeof(EffectSettingsWatermark))]
	[XmlInclude(typeof(EffectSettingsShadow))]
	[XmlInclude(typeof(EffectSettingsTrim))]
	[XmlInclude(typeof(EffectSettingsEdge))]
	public class EffectSettings : ViewModelBase
	{
		/// <summary>
		/// MemberwiseClone copies every field as is, so reference-typed members end up shared by
		/// the copy and the original.
		/// </summary>
		public virtual EffectSettings Clone()
		{
			return (EffectSettings) this.MemberwiseClone();
		}

		/// <summary>
		/// Derived from the runtime type and never serialized. A base instance, or a type not
		/// tested here, yields EffectNone; an EffectSettingsCaption, for example, stops at the
		/// fourth test.
		/// </summary>
		[XmlIgnore]
		public EffectType EffectType
		{
			get
			{
				if (this is EffectSettingsFilter)
				{
					return EffectType.EffectFilter;
				}
				else if (this is EffectSettingsBorder)
				{
					return EffectType.EffectBorder;
				}
				else if (this is EffectSettingsShadow)
				{
					return EffectType.EffectShadow;
				}
				else if (this is EffectSettingsCaption)
				{
					return EffectType.EffectCaption;
				}
				else if (this is EffectSettingsColorReplacement)
				{
					return EffectType.EffectColorReplacement;
				}
				else if (this is EffectSettingsScale)
				{
					return EffectType.EffectScale;
				}
				else if (this is EffectSettingsEdge)
				{
					return EffectType.EffectEdge;
				}
				else if (this is EffectSettingsTrim)
				{
					return EffectType.EffectTrim;
				}
				else if (this is EffectSettingsColorAdjustment)
				{
					return EffectType.EffectColorAdjustment;
				}
				else if (this is EffectSettingsRotation)
				{
					return EffectType.EffectRotation;
				}
				else if (this is EffectSettingsWatermark)
				{
					return EffectType.EffectWatermark;
				}
				else if (this is EffectSettingsSpotlightMagnify)
				{
					return EffectType.EffectSpotlightMagnify;
				}
				else if (this is EffectSettingsPageCurl)
				{
					return EffectType.EffectPageCurl;
				}
				else if (this is EffectSettingsPerspectiveShear)
				{
					return EffectType.EffectPerspectiveShear;
				}
				else if (this is EffectSettingsImageResolution)
				{
					return EffectType.EffectImageResolution;
				}
				else
				{
					return EffectType.EffectNone;
				}
			}
		}

		/// <summary>
		/// NonSerialized keeps the field out of binary serialization and XmlIgnore keeps the
		/// property out of XML, so a deserialized instance has a null command until one is
		/// assigned.
		/// </summary>
		[NonSerialized]
		private RelayCommand<bool> keepControlOpenCommand;

		[XmlIgnore]
		public RelayCommand<bool> KeepControlOpenCommand
		{
			get => this.keepControlOpenCommand;
			set => this.SetProperty(ref this.keepControlOpenCommand, value);
		}
	}
}
