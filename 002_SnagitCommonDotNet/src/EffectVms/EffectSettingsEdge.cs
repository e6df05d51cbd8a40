/*
 * Describes an edge effect: an edge type with a size, a set of directions, a bevel direction, and
 * its own border and shadow settings. Both the size limit and the size default depend on the type,
 * so changing Type resets Size and re-notifies SizeMaximum. The object owns one Border and one
 * Shadow, created in the constructor, and keeps their KeepControlOpenCommand equal to its own: the
 * child setters copy it on assignment, and a handler on its own PropertyChanged copies it when the
 * command changes. Clone rebuilds the collection and both children so the copy shares none of
 * them.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using WPFCommonControls;

namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Image Edge Settings
    /// </summary>
    [Serializable]
    public class EffectSettingsEdge: EffectSettings
    {
        #region Constructor

        public EffectSettingsEdge()
        {
            // Fields are set directly, skipping notification; size 4 equals the Torn default in
            // the Type setter, so a new object matches what switching to Torn would give.
            _size = 4;
            _type = EdgeType.Torn;
            _bevelDirection = Direction.Left;

            // create blank border so there is always something to bind to
            Border = new EffectSettingsBorder
                     {
                         Width = 0,
                         MainColor = new InteropColor()
                                     {
                                         Red = 0,
                                         Green = 0,
                                         Blue = 0
                                     }
                     };
            // create blank shadow so there is always something to bind to
            Shadow = new EffectSettingsShadow()
                     {
                         Size = 0,
                     };

            // Keeps Border and Shadow following later changes to KeepControlOpenCommand; their own
            // setters only cover the moment a child is assigned.
            PropertyChanged += HandleSelfPropertyChanged;
        }

        private void HandleSelfPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Border and Shadow must be non-null when the command changes, since both are
            // dereferenced here.
            if (e.PropertyName == nameof(KeepControlOpenCommand))
            {
                Border.KeepControlOpenCommand = KeepControlOpenCommand;
                Shadow.KeepControlOpenCommand = KeepControlOpenCommand;
            }
        }

        #endregion

        public override EffectSettings Clone()
        {
            // The memberwise copy shares the directions collection and the child objects, so each
            // is replaced below. The copied self-subscription is moved to the clone's own handler.
            EffectSettingsEdge clone = (EffectSettingsEdge)MemberwiseClone();
            // Without this, the clone's events would run the source's handler and write the
            // command into the source's children.
            clone.PropertyChanged -= HandleSelfPropertyChanged;
            clone.PropertyChanged += clone.HandleSelfPropertyChanged;
            // A new collection with the same direction values; the Border and Shadow setters below
            // also hand the clone's KeepControlOpenCommand to the new children when they report a
            // change.
            clone.Directions = new ObservableCollection<Direction>(Directions);
            clone.Border = (EffectSettingsBorder)Border.Clone();
            clone.Shadow = (EffectSettingsShadow)Shadow.Clone();
            return clone;
        }

        #region Public Methods

        /// <summary>
        /// Every EdgeType value except NoEdge, built once per instance from the enum and kept out
        /// of XML by XmlIgnore.
        /// </summary>
        [XmlIgnore]
        public List<EdgeType> BindableEdgeTypeList => _bindableEdgeTypeList;

        public double Size
        {
            get => _size;

            set => SetProperty(ref _size, value, nameof(Size));
        }

        /// <summary>
        /// Read-only and derived from Type: Torn 7, Wave 9, any other type 100. Size is not clamped
        /// to it here.
        /// </summary>
        public double SizeMaximum
        {
            get
            {
                switch (Type)
                {
                    case EdgeType.Torn:
                        return 7;
                    case EdgeType.Wave:
                        return 9;
                    default:
                        return 100;
                }
            }
        }

        // need to change the size maximize, minimize, default when the type switches.
        public EdgeType Type
        {
            get => _type;

            set
            {
                // Returning early on the same type keeps a user-chosen Size from being reset.
                if (_type == value)
                {
                    return;
                }
                _type = value;

                // reset _size to default for type
                switch (_type)
                {
                    // Example: switching Torn to Wave sets Size 8 with a maximum of 9. Types
                    // without a case here, such as NoEdge, keep the previous size.
                    case EdgeType.Torn:
                        _size = 4;
                        break;
                    case EdgeType.Wave:
                        _size = 8;
                        break;
                    case EdgeType.Saw:
                    case EdgeType.Sharktooth:
                        _size = 25;
                        break;
                    case EdgeType.Fade:
                        _size = 80;
                        break;
                    case EdgeType.Bevel:
                        _size = 20;
                        break;
                }

                // The fields were written directly, so all three notifications are raised by hand,
                // after both values are in place.
                OnPropertyChanged(nameof(Type));
                OnPropertyChanged(nameof(Size));
                OnPropertyChanged(nameof(SizeMaximum));
            }
        }

        public ObservableCollection<Direction> Directions
        {
            get => _directions;

            set => SetProperty(ref _directions, value, nameof(Directions));
        }

        public Direction BevelDirection
        {
            get => _bevelDirection;

            set => SetProperty(ref _bevelDirection, value, nameof(BevelDirection));
        }

        public EffectSettingsBorder Border
        {
            get => _border;

            set
            {
                // A null value is stored but gets no command.
                if (SetProperty(ref _border, value, nameof(Border)) &&
                    null != value)
                {
                    _border.KeepControlOpenCommand = KeepControlOpenCommand;
                }
            }
        }

        public EffectSettingsShadow Shadow
        {
            get => _shadow;

            set
            {
                if (SetProperty(ref _shadow, value, nameof(Shadow)) &&
                    null != value)
                {
                    _shadow.KeepControlOpenCommand = KeepControlOpenCommand;
                }
            }
        }

        #endregion

        #region Private Fields

        private readonly List<EdgeType> _bindableEdgeTypeList = Enum.GetValues(typeof(EdgeType)).Cast<EdgeType>()
                                                                    .Where(x => x != EdgeType.NoEdge)
                                                                    .ToList();

        private double _size;
        private EdgeType _type;
        private Direction _bevelDirection;
        /// <summary>
        /// Starts empty; BevelDirection starts as Left from the constructor.
        /// </summary>
        private ObservableCollection<Direction> _directions = new ObservableCollection<Direction>();
        private EffectSettingsBorder _border;
        private EffectSettingsShadow _shadow;

        #endregion
    }
}
