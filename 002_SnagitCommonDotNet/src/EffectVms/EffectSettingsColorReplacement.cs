/*
 * Keeps an editable, ordered list of colour replacements, each mapping an old colour to a new one
 * with a mode and a matching threshold. EffectSettingsColorReplacement exposes commands that add
 * an entry at the top of the list or remove a given entry, and the list is an ObservableCollection
 * so bound views see both. Cloning copies every entry through EffectColorReplacement.Clone, which
 * rebuilds the colours, so a copy can be edited apart from its source. EffectColorReplacement
 * stores ColorAccuracy and presents Tolerance as its complement, keeping notifications for both in
 * step.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.EffectVms
{
    [Serializable]
    public class EffectSettingsColorReplacement: EffectSettings
    {
        #region Public Properties

        /// <summary>
        /// The setter assigns the field without change notification, so a view bound to the old
        /// collection keeps showing it; edits to the contents are seen through the collection's own
        /// events.
        /// </summary>
        public ObservableCollection<EffectColorReplacement> ColorReplacements
        {
            get => _colorReplacements;

            set => _colorReplacements = value;
        }

        #endregion


        public override EffectSettings Clone()
        {
            // Only ColorReplacements is filled in; every other member of the new object holds the
            // value a fresh instance gets.
            return new EffectSettingsColorReplacement
                   {
                       // can't be memberwise cloned o is reference copied, so need to copy each item.
                       // not good that this holds the collection as editor edits them, but need something to be assigned
                       ColorReplacements = new ObservableCollection<EffectColorReplacement>(ColorReplacements.Select(i=>i.Clone()))
                   };
        }


        #region Relay Commands

        /// <summary>
        /// Created on first read and cached; the backing field is NonSerialized, so after binary
        /// deserialization it is null and the command is rebuilt on next access. XmlIgnore keeps it
        /// out of XML output.
        /// </summary>
        [XmlIgnore]
        public RelayCommand AddNewColorReplacementCommand => _addNewColorReplacementCommand ?? (_addNewColorReplacementCommand = new RelayCommand(AddNewColorReplacement));

        [XmlIgnore]
        public RelayCommand<EffectColorReplacement> DeleteColorReplacementCommand => _deleteColorReplacementCommand ?? (_deleteColorReplacementCommand = new RelayCommand<EffectColorReplacement>(DeleteColorReplacement));

        #endregion

        #region Private Methods

       

        private void AddNewColorReplacement()
        {
            // Index 0 puts the new entry first in the list; it starts with the default colours and
            // an accuracy of 100.
            ColorReplacements.Insert(0, new EffectColorReplacement());
        }

        private void DeleteColorReplacement(EffectColorReplacement replacement)
        {
            // An entry not in the collection leaves it unchanged, since Remove then only returns
            // false.
            ColorReplacements.Remove(replacement);
        }

        #endregion



        #region Private Fields

        private ObservableCollection<EffectColorReplacement> _colorReplacements = new ObservableCollection<EffectColorReplacement>();

        [NonSerialized]
        private RelayCommand _addNewColorReplacementCommand;

        [NonSerialized]
        private RelayCommand<EffectColorReplacement> _deleteColorReplacementCommand;

        #endregion
    }

    [Serializable]
    public class EffectColorReplacement: WPFCommonViewModel.ViewModel.ViewModelBase
    {
        #region Properties

        /// <summary>
        /// The memberwise copy would share the colour objects with the source, so both colours are
        /// rebuilt from their components, alpha included.
        /// </summary>
        public EffectColorReplacement Clone()
        {
            EffectColorReplacement clone = (EffectColorReplacement)MemberwiseClone();
            clone.OldColor = new InteropColor(OldColor.Red, OldColor.Green, OldColor.Blue) { Alpha = OldColor.Alpha };
            clone.NewColor = new InteropColor(NewColor.Red, NewColor.Green, NewColor.Blue) { Alpha = NewColor.Alpha };
            return clone;
        }

        public InteropColor OldColor
        {
            get => _oldColor;

            set
            {
                // IsToleranceEnabled reads OldColor.Alpha, so it is re-notified whenever a
                // different OldColor is assigned; changing Alpha inside the same object raises
                // nothing here.
                if (SetProperty(ref _oldColor, value, nameof(OldColor)))
                {
                    OnPropertyChanged(nameof(IsToleranceEnabled));
                }
            }
        }

        public InteropColor NewColor
        {
            get => _newColor;

            set => SetProperty(ref _newColor, value, nameof(NewColor));
        }

        public ColorReplacementMode ColorReplacementMode
        {
            get => _colorReplacementMode;

            set => SetProperty(ref _colorReplacementMode, value, nameof(ColorReplacementMode));
        }
        
        //Keep serialized value as ColorAccuracy for compatibility
        public double ColorAccuracy
        {
            get => _colorAccuracy;

            set
            {
                if (SetProperty(ref _colorAccuracy, value, nameof(ColorAccuracy)))
                {
                    OnPropertyChanged(nameof(Tolerance));
                }
            }
        }

        /// <summary>
        /// Tolerance has no field of its own: it reads 100 - ColorAccuracy and writes through the
        /// ColorAccuracy setter, so both notifications fire. Example: setting Tolerance to 30
        /// stores ColorAccuracy 70. Nothing clamps, so 150 stores -50.
        /// </summary>
        [XmlIgnore]
        public double Tolerance
        {
            get => 100 - ColorAccuracy;

            set => ColorAccuracy = 100-value;
        }

        /// <summary>
        /// True for any old colour whose alpha is nonzero.
        /// </summary>
        public bool IsToleranceEnabled => OldColor.Alpha != 0;
        #endregion
        #region Private Fields

        private ColorReplacementMode _colorReplacementMode;

        private InteropColor _oldColor = new InteropColor();

        private InteropColor _newColor = new InteropColor{Red = 0xff, Green = 0xff, Blue = 0xff };

        /// <summary>
        /// Accuracy 100 means Tolerance starts at 0.
        /// </summary>
        private double _colorAccuracy = 100;
        #endregion
    }
}
