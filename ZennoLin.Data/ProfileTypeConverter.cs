/*
 * Drives a property editor for export settings: every method picks its behaviour from the name of
 * the property being edited. It offers fixed lists of frame rates, compression types, Windows
 * Media versions, sample rates and audio bitrates, and turns enum or number values into the shown
 * text and back. Names it does not know get no list from GetStandardValues and fall back to
 * ToString or the base converter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZennoLin.Data
{
    public class ProfileTypeConverter : TypeConverter
    {
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Stays null for a property name not matched below, so such a property gets no list of
            // values.
            TypeConverter.StandardValuesCollection ret = null;
            // Based on the property being edited, return an approrpiote
            // values collection.
            if (context.PropertyDescriptor.Name == "FPS")
            {
                List<double> newFPSList = new List<double>();
                newFPSList.Add(24);
                newFPSList.Add(25);
                newFPSList.Add(29.97);
                newFPSList.Add(30);

                // FPS offers 24, 25, 29.97 and 30 as doubles; since GetStandardValuesExclusive is
                // false for FPS, other rates may still be typed.
                ret = new TypeConverter.StandardValuesCollection(newFPSList);
            }
            else if (context.PropertyDescriptor.Name == "CompressionType")
            {
                List<string> newCompTypeList = new List<string>();
                newCompTypeList.Add("Windows Media");
                newCompTypeList.Add("AVI");
                ret = new TypeConverter.StandardValuesCollection(newCompTypeList);
            }
            else if (context.PropertyDescriptor.Name == "WMVVersion")
            {
                List<string> newWMVVersionList = new List<string>();
                newWMVVersionList.Add("Windows Media 7");
                newWMVVersionList.Add("Windows Media 8");
                newWMVVersionList.Add("Windows Media 9");
                ret = new TypeConverter.StandardValuesCollection(newWMVVersionList);
            }
            else if (context.PropertyDescriptor.Name == "AudioSampleRate")
            {
                List<int> newAudioSampleRateList = new List<int>();
                newAudioSampleRateList.Add(8000);
                newAudioSampleRateList.Add(11025);
                newAudioSampleRateList.Add(12000);
                newAudioSampleRateList.Add(16000);
                newAudioSampleRateList.Add(22050);
                newAudioSampleRateList.Add(24000);
                newAudioSampleRateList.Add(32000);
                newAudioSampleRateList.Add(44100);
                newAudioSampleRateList.Add(48000);
                ret = new TypeConverter.StandardValuesCollection(newAudioSampleRateList);
            }
            else if (context.PropertyDescriptor.Name == "AudioBitrate")
            {
                // Bitrates are listed as strings with a K suffix while ConvertFrom returns ints,
                // so the K handling in ConvertTo and ConvertFrom joins the two forms.
                List<string> newAudioBitrateList = new List<string>();
                newAudioBitrateList.Add("32K");
                newAudioBitrateList.Add("40K");
                newAudioBitrateList.Add("48K");
                newAudioBitrateList.Add("56K");
                newAudioBitrateList.Add("64K");
                newAudioBitrateList.Add("80K");
                newAudioBitrateList.Add("96K");
                newAudioBitrateList.Add("112K");
                newAudioBitrateList.Add("128K");
                newAudioBitrateList.Add("160K");
                newAudioBitrateList.Add("192K");
                newAudioBitrateList.Add("224K");
                newAudioBitrateList.Add("256K");
                newAudioBitrateList.Add("320K");
                ret = new TypeConverter.StandardValuesCollection(newAudioBitrateList);
            }
            return ret;
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Always true, so every property using this converter reports standard values, even
            // one for which GetStandardValues returns null.
            return true;
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Only FPS accepts free text; every other property is limited to its list.
            if (context.PropertyDescriptor.Name == "FPS")
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // A call without a context, or without a property descriptor, falls through to plain
            // ToString.
            if (context != null)
            {
                if (context.PropertyDescriptor != null)
                {
                    if (context.PropertyDescriptor.Name == "CompressionType")
                    {
                        // An enum value other than the two handled here, or a value of another
                        // type, drops to ToString at the end.
                        if (value is CompressionTypes)
                        {
                            if ((CompressionTypes)value == CompressionTypes.Wmv)
                            {
                                return "Windows Media";
                            }
                            else if ((CompressionTypes)value == CompressionTypes.Avi)
                            {
                                return "AVI";
                            }
                        }
                    }
                    else if (context.PropertyDescriptor.Name == "WMVVersion")
                    {
                        // Versions other than 7, 8 and 9, or other value types, fall through to
                        // the value's own ToString text.
                        if (value is WMVType)
                        {
                            if ((WMVType)value == WMVType.WMV_Version_7)
                            {
                                return "Windows Media 7";
                            }
                            else if ((WMVType)value == WMVType.WMV_Version_8)
                            {
                                return "Windows Media 8";
                            }
                            else if ((WMVType)value == WMVType.WMV_Version_9)
                            {
                                return "Windows Media 9";
                            }
                        }
                    }
                    else if (context.PropertyDescriptor.Name == "AudioBitrate")
                    {
                        // Appends "K" unless the value already ends with it, so a stored 128 shows
                        // as "128K" and the list entry "128K" shows as itself.
                        return value.ToString().TrimEnd('K') + "K";
                    }

                }
            }
            // Used for FPS and AudioSampleRate; it ignores the culture argument, so 29.97 is
            // formatted with the current culture.
            return value.ToString();
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Claims every source type; a value it cannot handle is rejected only later, when
            // ConvertFrom hands it to the base converter.
            return true;
        }
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Unlike ConvertTo, this reads context.PropertyDescriptor without a null check, so
            // callers must pass a context that has a property descriptor.
            if (context.PropertyDescriptor.Name == "FPS")
            {
                double number;
                // Parses with the current culture, so "29.97" gives 29.97 where the decimal
                // separator is a point; text that does not parse goes to the base converter.
                if (double.TryParse(value.ToString(), out number))
                {
                    return double.Parse(value.ToString());
                }
            }
            else if (context.PropertyDescriptor.Name == "CompressionType")
            {
                // Matches the exact display strings from GetStandardValues, case-sensitively;
                // other text goes to the base converter.
                if (value.ToString() == "Windows Media")
                {
                    return CompressionTypes.Wmv;
                }
                else if (value.ToString() == "AVI")
                {
                    return CompressionTypes.Avi;
                }
            }
            else if (context.PropertyDescriptor.Name == "WMVVersion")
            {
                if (value.ToString() == "Windows Media 7")
                {
                    return WMVType.WMV_Version_7;
                }
                if (value.ToString() == "Windows Media 8")
                {
                    return WMVType.WMV_Version_8;
                }
                if (value.ToString() == "Windows Media 9")
                {
                    return WMVType.WMV_Version_9;
                }
            }
            else if (context.PropertyDescriptor.Name == "AudioSampleRate")
            {
                int val;
                // Text such as "44100" gives the int 44100; non-numeric text goes to the base
                // converter.
                if (int.TryParse(value.ToString(), out val))
                {
                    return val;
                }
            }
            else if (context.PropertyDescriptor.Name == "AudioBitrate")
            {
                // Casts to string, so a non-string value throws here; removing every K turns
                // "128K" into 128.
                string strValue = ((string)value).Replace("K", "");
                int val;
                if (int.TryParse(strValue, out val))
                {
                    return val;
                }
            }

            // Reached for unknown property names and text that did not match or parse; the base
            // TypeConverter throws NotSupportedException for such values.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
