// Stand-in for the toolbox's live data formatter: the units a variable's live value is shown with.
using QuataTro.Automation;
using QuataTro.Config;

namespace QuataTro.Util
{
	/// <summary>Formats live values of variables.</summary>
	public static class LiveDataFormatter
	{
		/// <summary>
		/// The units of a variable's live value: those of its format specification in the system's sets, else
		/// the variable's own units.
		/// </summary>
		public static string GetUnitsFromVariable(IVariable variable)
		{
			ControlSystem system = ((ConfigObject)variable).Ancestor<ControlSystem>();
			IFormatSpecification spec = system.FormatSpecificationSets.GetFormatSpecification(variable.FormatSpecification);
			return spec == null ? variable.Units : spec.UnitsDisplayString;
		}
	}
}
