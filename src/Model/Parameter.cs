/*
 * Pairs one parameter's raw value with the config that locates and describes it.
 */
namespace BlockEditor2.Model
{
    public class Parameter
    {
        public uint Value { get; set; }

        public ParametersConfig Config { get; set; }
    }
}
