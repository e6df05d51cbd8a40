/*
 * Settings for the page curl effect: a size that defaults to 35 and a direction that defaults to
 * BottomRight, each change raised through SetProperty.
 */
using System;
using WPFCommonControls;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectSettingsPageCurl : EffectSettings
	{
		private int size = 35;

		public int Size
		{
			get => this.size;
			set => this.SetProperty(ref this.size, value);
		}

		private Direction direction = Direction.BottomRight;

		public Direction Direction
		{
			get => this.direction;
			set => this.SetProperty(ref this.direction, value);
		}
	}
}
