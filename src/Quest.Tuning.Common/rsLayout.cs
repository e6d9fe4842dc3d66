using System.Resources;

namespace Quest.Tuning.Common
{
    /// <summary>The default layouts of the product (none: the designers' layouts are the defaults).</summary>
    public class rsLayout
    {
        private static ResourceManager FResourceManager;

        public static ResourceManager ResourceManager
        {
            get { return FResourceManager ?? (FResourceManager = new ResourceManager("Quest.Tuning.Common.rsLayout", typeof(rsLayout).Assembly)); }
        }
    }
}
