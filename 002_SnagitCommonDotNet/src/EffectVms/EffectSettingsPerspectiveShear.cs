/*
 * Settings for the perspective or shear effect. The Type chosen sets the valid range of the
 * Horizontal and Vertical amounts, and the class also holds nested Border and Shadow settings. The
 * constructor's self-subscription and the Border and Shadow setters hand this object's
 * KeepControlOpenCommand to both nested objects. Clone deep-copies them and rewires the handler to
 * the copy.
 */
using System;
using System.ComponentModel;

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectSettingsPerspectiveShear : EffectSettings
	{
		/// <summary>
		/// Starts with a zero-width black border and a zero-size shadow. The self-subscription made
		/// afterwards forwards later command assignments to both nested settings.
		/// </summary>
		public EffectSettingsPerspectiveShear()
		{
			this.Border = new EffectSettingsBorder
			{
				Width = 0,
				MainColor = new InteropColor { Red = 0, Green = 0, Blue = 0 }
			};

			this.Shadow = new EffectSettingsShadow
			{
				Size = 0
			};

			this.PropertyChanged += OnSelfPropertyChanged;
		}

		/// <summary>
		/// Passes a newly assigned command down to Border and Shadow, which both must be non-null
		/// at that point.
		/// </summary>
		private void OnSelfPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(EffectSettings.KeepControlOpenCommand))
			{
				this.Border.KeepControlOpenCommand = this.KeepControlOpenCommand;
				this.Shadow.KeepControlOpenCommand = this.KeepControlOpenCommand;
			}
		}

		/// <summary>
		/// The shallow copy starts with the original's handler subscribed. Swapping in the copy's
		/// own handler makes command changes on the copy reach the copy's nested settings.
		/// Assigning the clones through the setters also hands them the current command.
		/// </summary>
		public override EffectSettings Clone()
		{
			EffectSettingsPerspectiveShear settings = (EffectSettingsPerspectiveShear)this.MemberwiseClone();
			settings.PropertyChanged -= this.OnSelfPropertyChanged;
			settings.PropertyChanged += settings.OnSelfPropertyChanged;

			settings.Border = (EffectSettingsBorder)this.Border.Clone();

			settings.Shadow = (EffectSettingsShadow)this.Shadow.Clone();

			return settings;
		}

		private PerspectiveType type;

		/// <summary>
		/// On a change, both amounts are reset to 0 by writing their fields directly. All five
		/// dependent properties are then raised, because the bounds follow the type. For example, a
		/// Horizontal of 80 under Perspective would lie outside Shear's range of -45 to 45.
		/// </summary>
		public PerspectiveType Type
		{
			get => this.type;
			set
			{
				if (value == this.type)
				{
					return;
				}

				this.type = value;

				this.horizontal = 0;
				this.vertical = 0;

				this.OnPropertyChanged(nameof(this.Type));
				this.OnPropertyChanged(nameof(this.Horizontal));
				this.OnPropertyChanged(nameof(this.Vertical));
				this.OnPropertyChanged(nameof(this.PerspectiveMinimum));
				this.OnPropertyChanged(nameof(this.PerspectiveMaximum));
			}
		}

		private double horizontal;

		public double Horizontal
		{
			get => this.horizontal;
			set => this.SetProperty(ref this.horizontal, value);
		}

		private double vertical;

		public double Vertical
		{
			get => this.vertical;
			set => this.SetProperty(ref this.vertical, value);
		}

		/// <summary>
		/// Perspective gives -100 to 100 and Shear gives -45 to 45. Any other type gives 100 for
		/// both bounds.
		/// </summary>
		public double PerspectiveMinimum
		{
			get
			{
				switch (this.Type)
				{
					case PerspectiveType.Perspective:
						return -100;
					case PerspectiveType.Shear:
						return -45;
					default:
						return 100;
				}
			}
		}

		public double PerspectiveMaximum
		{
			get
			{
				switch (this.Type)
				{
					case PerspectiveType.Perspective:
						return 100;
					case PerspectiveType.Shear:
						return 45;
					default:
						return 100;
				}
			}
		}

		private EffectSettingsBorder border;

		public EffectSettingsBorder Border
		{
			get => this.border;
			set
			{
				// The current command is passed on only when the setter actually replaced the
				// object and the new one is non-null.
				bool didChangeValue = this.SetProperty(ref this.border, value);

				if (didChangeValue && value != null)
				{
					this.border.KeepControlOpenCommand = this.KeepControlOpenCommand;
				}
			}
		}

		private EffectSettingsShadow shadow;

		public EffectSettingsShadow Shadow
		{
			get => this.shadow;
			set
			{
				bool didChangeValue = this.SetProperty(ref this.shadow, value);

				if (didChangeValue && value != null)
				{
					this.shadow.KeepControlOpenCommand = this.KeepControlOpenCommand;
				}
			}
		}
	}
}
