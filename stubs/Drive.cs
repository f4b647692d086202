// Stand-in for the servo drive: RAM and EEPROM parameter tables, and the block program in RAM run
// as a simulation for monitoring. It talks to no hardware.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Stubs
{
    public class Drive
    {
        private readonly Dictionary<int, uint> ram = new Dictionary<int, uint>();
        private readonly Dictionary<int, uint> eeprom = new Dictionary<int, uint>();
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private readonly object sync = new object();

        /// <summary>How long each block of the program runs, slow enough to follow by eye.</summary>
        private const int StepMilliseconds = 800;

        /// <summary>At power-on RAM is loaded from EEPROM.</summary>
        public Drive(IDictionary<int, uint> eepromContents)
        {
            Store(eepromContents, eeprom);
            Store(eeprom, ram);
        }

        /// <summary>Copies RAM into target.</summary>
        public bool Read(IDictionary<int, uint> target)
        {
            lock (sync)
            {
                Store(ram, target);
            }
            return true;
        }

        /// <summary>Stores source into RAM, and into EEPROM too when toEeprom; the program restarts.</summary>
        public bool Write(IDictionary<int, uint> source, bool toEeprom)
        {
            lock (sync)
            {
                Store(source, ram);
                if (toEeprom)
                {
                    Store(source, eeprom);
                }
                clock.Restart();
            }
            return true;
        }

        /// <summary>
        /// Runs the program in RAM: every StepMilliseconds the next non-empty block becomes the
        /// running one (after the last it starts over; -1 when the program is empty). The outputs
        /// show the running block number, the inputs a bit that moves on with each step.
        /// </summary>
        public void Monitor(out int blockNumber, out uint inputs, out uint outputs)
        {
            lock (sync)
            {
                var program = Enumerable.Range(0, 256).Where(i => (FirstWord(i) >> 24) != 0).ToList();
                long step = clock.ElapsedMilliseconds / StepMilliseconds;
                blockNumber = program.Count == 0 ? -1 : program[(int)(step % program.Count)];
                inputs = 1u << (int)(step % 4);
                outputs = blockNumber < 0 ? 0 : (uint)blockNumber;
            }
        }

        /// <summary>Block i is held in two words from assort 56 on, 64 blocks an assort.</summary>
        private uint FirstWord(int block)
        {
            ram.TryGetValue((56 + block / 64) * 256 + block % 64 * 2, out uint word);
            return word;
        }

        private static void Store(IDictionary<int, uint> source, IDictionary<int, uint> target)
        {
            target.Clear();
            foreach (var entry in source)
            {
                target[entry.Key] = entry.Value;
            }
        }
    }
}
