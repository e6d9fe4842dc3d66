// Stand-in for SQL Lab, another module of the product: only the type that the Plan Guide Manager's files name.
namespace Quest.Tuning.SQLSvr.SQLLab
{
    /// <summary>SQL Lab's scenario grid; the Plan Guide Manager names only its style type.</summary>
    public class ucScenarioExplorerGrid
    {
        public enum TGridStyle
        {
        }
    }
}
