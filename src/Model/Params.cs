/*
 * Holds parameter values in a dictionary keyed by assort * 256 + no and converts them to and from
 * the Parameters and Blocks lists the editor works on. Host reads fill the dictionary and
 * DicToParameters and DicToBlocks then build the lists; before a save or write, ParametersToDic
 * and BlocksToDic copy the lists back. The parameter list follows BlockEditorManager's
 * ParametersConfigs and the block count follows its BlockCount.
 */
using System;
using System.Collections.Generic;

namespace BlockEditor2.Model
{
    public class Params
    {
        public enum WriteTypes
        { 
            RAM,
            EEPROM
        }

        internal List<Block> Blocks { get; private set; } = new List<Block>();
        internal List<Parameter> Parameters { get; private set; } = new List<Parameter>();

        /// <summary>
        /// 読み込んだDictionaryそのもの。
        /// </summary>
        public Dictionary<int, uint> ParamsDic { get; private set; }

        public Params()
        {
            ParamsDic = new Dictionary<int, uint>();
        }

        /// <summary>
        /// Missing keys give 0: the indexer throws KeyNotFoundException, which is caught and
        /// printed. Example: assort 2, no 5 reads key 517.
        /// </summary>
        public uint GetValue(int assort, int no)
        {
            try
            {
                int key = (assort * 256) + no;
                return ParamsDic[key];
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
                return 0;
            }
        }
        /// <summary>
        /// Adds or overwrites, so a repeated key replaces the value instead of throwing.
        /// </summary>
        public void SetValue(int assort, int no, uint value)
        {
            int key = (assort * 256) + no;
            if (ParamsDic.ContainsKey(key))
            {
                ParamsDic[key] = value;
            }
            else
            {
                ParamsDic.Add(key, value);
            }
        }

        /// <summary>
        /// 一致するもの一つのみ。
        /// </summary>
        /// <param name="assort"></param>
        /// <param name="no"></param>
        /// <returns></returns>
        public uint GetParameterValue(int assort, int no)
        {
            // Linear scan returning the first match, or 0 when none matches, so an absent
            // parameter and a stored 0 look the same.
            foreach(var param in Parameters)
            {
                if (param.Config.Assort == assort && param.Config.No == no)
                    return param.Value;
            }
            return 0;
        }

        /// <summary>
        /// Rebuilds the list from scratch, one entry per config in config order, with values
        /// missing from the dictionary set to 0.
        /// </summary>
        internal void DicToParameters()
        {
            Parameters.Clear();

            List<ParametersConfig> parameterConfigs = BlockEditorManager.Instance.ParametersConfigs;

            foreach (var conf in parameterConfigs)
            {
                Parameter p = new Parameter();
                p.Value = GetValue(conf.Assort, conf.No);
                p.Config = conf;
                Parameters.Add(p);
            }
        }

        /// <summary>
        /// Indexer assignment adds keys that were not yet in the dictionary.
        /// </summary>
        internal void ParametersToDic()
        {
            foreach (var param in Parameters)
            {
                var key = (param.Config.Assort * 256) + param.Config.No;
                ParamsDic[key] = param.Value;
            }
        }

        /// <summary>
        /// Each block takes two consecutive numbers: block i lives in assort 56 + i / 64 at no 2 *
        /// (i % 64) for First and the next number for Second. Example: block 65 gives assort 57, no
        /// 2 and 3, keys 14594 and 14595. Keys absent from the dictionary give zero words.
        /// </summary>
        internal void DicToBlocks()
        {
            Blocks.Clear();

            int count = BlockEditorManager.Instance.BlockCount;

            for (int i = 0; i < count; i++)
            {
                int assort = (i / 64) + 56;
                int no = i % 64;

                Block b = new Block();
                b.First = GetValue(assort, no*2);
                b.Second = GetValue(assort, no*2 + 1);
                b.Index = i;

                Blocks.Add(b);
            }

        }
        /// <summary>
        /// Keys come from list position, not Block.Index, so the mapping matches DicToBlocks only
        /// while the list keeps its loaded order.
        /// </summary>
        internal void BlocksToDic()
        {
            int i = 0;
            foreach (var b in Blocks)
            {
                int assort = (i / 64) + 56;
                int no = i % 64;
                int index = assort * 256 + no * 2;
    
                ParamsDic[index] = b.First;
                ParamsDic[index + 1] = b.Second;

                ++i;
            }
        }
    }
}
