/*
 * Turns bound values into display text for WPF bindings. Enums with one of the parameter-related
 * type names are mapped by integer value through static tables to a packed key. GetParamName
 * splits that key into an assortment and a number and matches them against the parameter configs
 * read from BlockEditorManager when the converter is built. Other enums use their
 * EnumDisplayNameBaseAttribute label, empty strings become an unsupported-item message, and all
 * other values pass through unchanged. The constructor runs Create2Key, so the tables are filled
 * before Convert can use them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using ConetCommon.Utilities.Attributes;
using BlockEditor2.Model;

namespace BlockEditor2.View.Converters
{
    /// <summary>
    /// パラメータ用表示名変換用 EnumDisplayNameBaseAttribute派生属性が効かないので完全に別物として記載
    /// </summary>
    public class EnumDisplayNameParametersConverter : IValueConverter
    {
        #region field
        /// <summary>
        /// These static tables are shared by all instances and rebuilt by every constructor call.
        /// Each maps an enum's integer value to a key packed as assortment times 256 plus number.
        /// </summary>
        private static Dictionary<int, int> enum2KeySpeeds;
        private static Dictionary<int, int> enum2KeyAccelerationTimes;
        private static Dictionary<int, int> enum2KeyDecelerationTimes;
        private static Dictionary<int, int> enum2KeyUints;
        /// <summary>
        /// Read from the manager when the instance is created, before the constructor body runs.
        /// </summary>
        private List<ParametersConfig> configs = BlockEditorManager.Instance.ParametersConfigs;
        #endregion

        #region method
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EnumDisplayNameParametersConverter()
        {
            Create2Key();
        }

        /// <summary>
        /// Convertメソッド
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return value;
            }

            Type type = value.GetType();

            if (type.IsEnum)
            {
                string enumVal = string.Empty;
                int key;

                var name = type.Name;
                // Matches on the enum's simple type name, so any enum with one of these names
                // takes the table path whatever its namespace. The (int) unboxing below requires
                // the enum's underlying type to be int.
                switch (name)
                {
                    case "Speeds":
                        // On a miss, TryGetValue leaves key at 0, which GetParamName looks up as
                        // assortment 0, number 0. If no config has that pair, the empty string is
                        // shown.
                        enum2KeySpeeds.TryGetValue((int)value, out key);
                        enumVal = GetParamName(key, enumVal);
                        break;
                    case "AccelerationTimes":
                    // Pressure times share the acceleration table, so equal integer values give
                    // the same parameter name.
                    case "PressureTimes":
                        enum2KeyAccelerationTimes.TryGetValue((int)value, out key);
                        enumVal = GetParamName(key, enumVal);
                        break;
                    case "DecelerationTimes":
                    // Depressure times likewise share the deceleration table.
                    case "DepressureTimes":
                        enum2KeyDecelerationTimes.TryGetValue((int)value, out key);
                        enumVal = GetParamName(key, enumVal);
                        break;
                    case "TimeUints":
                        enum2KeyUints.TryGetValue((int)value, out key);
                        enumVal = GetParamName(key, enumVal);
                        break;
                    default:
                        string targetName = value.ToString();

                        // Reads the attributes declared on the enum member whose name matches the
                        // value. An enum member without the attribute is returned as the enum
                        // itself, not as text.
                        var attributes = (EnumDisplayNameBaseAttribute[])type.GetField(targetName).GetCustomAttributes(typeof(EnumDisplayNameBaseAttribute), false);
                        if (attributes == null || attributes.Length == 0)
                        {
                            return value;
                        }

                        // Parses the name back into the enum so the attribute helper receives an
                        // Enum instance.
                        enumVal = EnumDisplayNameBaseAttribute.GetLabel((Enum)Enum.Parse(type, targetName));
                        break;
                }
                return enumVal;
            }
            else if (type == typeof(string))
            {
                // Non-empty text passes through, while empty text shows as the unsupported-item
                // resource string.
                if ((string)value != string.Empty)
                {
                    return value;
                }
                else
                {
                    return Properties.Resources.BlockItemNameUnsupported;
                }
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Fills the four lookup tables with consecutive keys. For example, speed 0 gives 15360
        /// (assortment 60, number 0) and time unit 3 gives 15423 (assortment 60, number 63).
        /// </summary>
        public void Create2Key()
        {
            enum2KeySpeeds = new Dictionary<int, int>() {
                { 0,15360},
                { 1,15361},
                { 2,15362},
                { 3,15363},
                { 4,15364},
                { 5,15365},
                { 6,15366},
                { 7,15367},
                { 8,15368},
                { 9,15369},
                { 10,15370},
                { 11,15371},
                { 12,15372},
                { 13,15373},
                { 14,15374},
                { 15,15375}
            };

            enum2KeyAccelerationTimes = new Dictionary<int, int>() {
                { 0,15376},
                { 1,15377},
                { 2,15378},
                { 3,15379},
                { 4,15380},
                { 5,15381},
                { 6,15382},
                { 7,15383},
                { 8,15384},
                { 9,15385},
                { 10,15386},
                { 11,15387},
                { 12,15388},
                { 13,15389},
                { 14,15390},
                { 15,15391}
            };

            enum2KeyDecelerationTimes = new Dictionary<int, int>() {
                { 0,15392},
                { 1,15393},
                { 2,15394},
                { 3,15395},
                { 4,15396},
                { 5,15397},
                { 6,15398},
                { 7,15399},
                { 8,15400},
                { 9,15401},
                { 10,15402},
                { 11,15403},
                { 12,15404},
                { 13,15405},
                { 14,15406},
                { 15,15407},
            };

            enum2KeyUints = new Dictionary<int, int>() {
                { 0,15420},
                { 1,15421},
                { 2,15422},
                { 3,15423},
            };
        }

        /// <summary>
        /// 表示名称取得メソッド
        /// </summary>
        /// <param name="key"></param>
        /// <param name="enumVal"></param>
        /// <returns></returns>
        public string GetParamName(int key, string enumVal)
        {
            // Unpacks the key, so 15377 gives assort 60 and no 17.
            int assort = key / 256;
            int no = key % 256;

            // The loop does not stop at a match, so if several configs share an assortment and
            // number, the last one's name wins.
            foreach (var config in configs)
            {
                if (assort == config.Assort && no == config.No)
                {
                    // Builds text such as "Pr60.17" followed by a space and the config's name.
                    enumVal = "Pr" + config.Assort.ToString() + "." + config.No.ToString() + " " + config.Name;
                }
            }

            // When nothing matches, the caller's fallback is returned unchanged.
            return enumVal;
        }

        /// <summary>
        /// ConvertBackメソッド
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values pass back untouched, so display text is never mapped back to an enum value.
            return value;
        }
        #endregion
    }
}
