/*
 * Describes one editor parameter: Assort and No locate its value in Params, and it carries its
 * type, selection lists and numeric bounds.
 */
using System;
using System.Collections.Generic;
namespace BlockEditor2.Model
{
    public class ParametersConfig
    {
        public enum ValueTypes : byte
        {
            ENUM,
            INT
        };

        /// <summary>
        /// Combined with No as Assort * 256 + No to form the Params dictionary key.
        /// </summary>
        public  int Assort { get; set; }

        public  int No { get; set; }
        public  string Name { get; set; }

        public  ValueTypes ParameterType { get; set; }

        public List<string> ParameterSelectionItems { get; set; } = new List<string>();

        public List<UInt32> ParameterSelectionItemsValue { get; set; } = new List<UInt32>();

        public  long NumericMax { get; set; }

        public  long NumericMin { get; set; }
    }
}
