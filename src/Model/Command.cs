/*
 * Snapshots every block word pair and parameter value of a Params at construction, together with
 * the block and parameter items it was created for, so that Revert can copy the snapshot back in
 * list order.
 */
using BlockEditor2.ViewModel;
using System.Collections.Generic;

namespace BlockEditor2.Model
{
    class Command
    {
        List<Block> blocks;
        List<Parameter> parameters;
        BlockItem blockItem;
        ParameterItem parameterItem;

        /// <summary>
        /// Copies values into new objects, so later edits to p do not change the snapshot.
        /// </summary>
        public Command(Params p, BlockItem item, ParameterItem parameterItem)
        {
            blocks = new List<Block>();
            parameters = new List<Parameter>();
            blockItem = item;
            this.parameterItem = parameterItem;


            foreach (var b in p.Blocks)
            {
                // ここでは全てのデータを保持した方が良さそう
                var backup = new Block();
                backup.First = b.First;
                backup.Second = b.Second;
                blocks.Add(backup);
            }

            foreach (var sourceParam in p.Parameters)
            {
                var backup = new Parameter();
                backup.Value = sourceParam.Value;
                parameters.Add(backup);
            }
        }

        public BlockItem BlockItem => blockItem;
        public ParameterItem ParameterItem => parameterItem;

        /// <summary>
        /// Restores by position: the target lists need no more entries than the snapshot, or
        /// indexing past it throws, and extra snapshot entries are ignored. Block Index and
        /// parameter Config are not part of the snapshot and stay as they are.
        /// </summary>
        public void Revert(Params p)
        {
            // 先頭から巻き戻す
            int j = 0;
            foreach (var b in p.Blocks)
            {
                b.First = blocks[j].First;
                b.Second = blocks[j].Second; 
                ++j;
            }

            j = 0;
            foreach (var param in p.Parameters)
            {
                param.Value = parameters[j].Value;
                ++j;
            }
        }
    }
}
