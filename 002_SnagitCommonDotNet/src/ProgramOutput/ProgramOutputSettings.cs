/*
 * Holds one external-program output, with change notification for binding: the executable, its
 * parameter string, a display name, and three flags for image, video and animated-GIF output.
 * OutputType is derived from the three flags. Reading it picks a value from their combination,
 * writing it sets all three flags, and each flag setter announces OutputType again. Because
 * OutputType is marked XmlIgnore, XML serialization stores only the flags, and OutputType is
 * rebuilt from them when read.
 */
using System;
using System.Xml.Serialization;

using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.ProgramOutput
{
   [Serializable]
   public class ProgramOutputSettings : ViewModelBase
   {
      private string m_executable;
      /// <summary>
      /// New instances start with the default macro parameters and image output on, so OutputType
      /// reads Image until something changes it.
      /// </summary>
      private string m_parameters = SnagitCommonDotNetRes.Resources.SettingsMacroDefaultParameters;
      private bool   m_isImageOutput     = true;
      private bool   m_isVideoOutput;
      private bool   m_isAnimatedGIFOutput;
      private string m_displayName;

      /// <summary>
      /// Two settings match when their executable and parameters are equal by ordinal string
      /// comparison. DisplayName and the output flags are ignored, and null never matches.
      /// </summary>
      public bool IsConsistent(ProgramOutputSettings other)
      {
         if (other == null) return false;
         if (Executable != other.Executable) return false;
         if (Parameters != other.Parameters) return false;
         return true;
      }

      public string Executable
      {
         get => m_executable;
         set => SetProperty(ref m_executable, value);
      }

      public string DisplayName
      {
         get => m_displayName;
         set => SetProperty(ref m_displayName, value);
      }

      public string Parameters
      {
         get => m_parameters;
         set => SetProperty(ref m_parameters, value);
      }

      public bool IsImageOutput
      {
         get => m_isImageOutput;
         set
         {
            // OutputType is announced again only when SetProperty returns true, so it follows each
            // actual change of this flag.
            if (SetProperty(ref m_isImageOutput, value))
            {
               OnPropertyChanged(nameof( OutputType ));
            }
         }
      }

      public bool IsVideoOutput
      {
         get => m_isVideoOutput;
         set
         {
            if (SetProperty(ref m_isVideoOutput, value))
            {
               OnPropertyChanged(nameof( OutputType ));
            }
         }
      }

      public bool IsAnimatedGIFOutput
      {
         get => m_isAnimatedGIFOutput;
         set
         {
            if (SetProperty(ref m_isAnimatedGIFOutput, value))
            {
               OnPropertyChanged(nameof( OutputType ));
            }
         }
      }

      [XmlIgnore]
      public OutputType OutputType
      {
         get
         {
            // Order matters: image plus video is checked first, then image alone, then animated
            // GIF. With all three flags false the getter falls through to Video.
            if (IsImageOutput == true && IsVideoOutput == true)
               return OutputType.ImageAndVideo;
            else if (IsImageOutput == true)
               return OutputType.Image;
            else if (IsAnimatedGIFOutput == true)
               return OutputType.AnimatedGIF;
            else
               return OutputType.Video;
         }
         set
         {
            // Each case sets all three flags, so a written value reads back the same. AnimatedGIF
            // turns image off and GIF and video on; the getter then finds image off and GIF on and
            // returns AnimatedGIF. Any other value, such as ImageAndVideo, turns all three on,
            // which reads back as ImageAndVideo.
            switch (value)
            {
               case OutputType.Image:
                  IsImageOutput = true;
                  IsAnimatedGIFOutput = false;
                  IsVideoOutput =  false;
                  break;
               case OutputType.AnimatedGIF:
                  IsImageOutput = false;
                  IsAnimatedGIFOutput = true;
                  IsVideoOutput =  true;
                  break;
               case OutputType.Video:
                  IsImageOutput = false;
                  IsAnimatedGIFOutput = false;
                  IsVideoOutput =  true;
                  break;
               default:
                  IsImageOutput = true;
                  IsAnimatedGIFOutput = true;
                  IsVideoOutput =  true;
                  break;
            }
         }
      }
   }
}
