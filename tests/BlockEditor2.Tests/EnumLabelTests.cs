using System;
using System.Linq;
using System.Reflection;
using BlockEditor2.Attributes;
using BlockEditor2.Model;
using BlockEditor2.Properties;
using Xunit;

public class EnumLabelTests
{
    [Fact]
    public void EveryResourceStringAndEveryLabelledEnumMemberGivesText()
    {
        foreach (var property in typeof(Resources).GetProperties(BindingFlags.Static | BindingFlags.NonPublic).Where(p => p.PropertyType == typeof(string)))
        {
            Assert.False(string.IsNullOrEmpty((string)property.GetValue(null)), property.Name);
        }

        // Types built on WPF do not load off Windows; the enums, BlockItem's nested one included, do.
        Type[] types;
        try
        {
            types = typeof(Block).Assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException e)
        {
            types = e.Types.Where(t => t != null).ToArray();
        }
        var labelled = types.Where(t => t.IsEnum && t.GetFields().Any(f => f.IsDefined(typeof(EnumDisplayNameAttribute)))).ToList();
        Assert.Contains(labelled, t => t.FullName == "BlockEditor2.ViewModel.BlockItem+BlockFunctionTypes");
        foreach (var field in labelled.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)))
        {
            Assert.False(string.IsNullOrEmpty(field.GetCustomAttribute<EnumDisplayNameAttribute>()?.Label), field.DeclaringType.Name + "." + field.Name);
        }
    }
}
