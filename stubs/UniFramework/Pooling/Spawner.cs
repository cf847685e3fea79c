// Stand-in for UniFramework.Pooling.Spawner: the pool of one asset package.
namespace UniFramework.Pooling
{
    public class Spawner
    {
        public string PackageName { get; }

        internal Spawner(string packageName) { PackageName = packageName; }
    }
}
