using System;

namespace VeltaRio.Settings
{
    /// <summary>
    /// The settings of a pattern's type that its match object alone does not give; the plain
    /// types have none. Types that refer to other items store them as ids while copied.
    /// </summary>
    [Serializable]
    public class PatternTypeSimple
    {
        public virtual void StoreItems()
        {
        }

        public virtual void UnStoreItems()
        {
        }
    }
}
