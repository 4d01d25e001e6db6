/*
 * Holds one shared factory per TObj and TBuilder pairing, lazily built as CBaseFactory on first
 * read unless AttachFactory supplied one first.
 */
namespace ZennoLin.Data {
    public class vpFactory<TObj, TBuilder> where TBuilder : IBaseBuilder<TObj> {
        protected static IBaseFactory<TObj, TBuilder> m_Factory = null;

        protected vpFactory() { }

        public static IBaseFactory<TObj, TBuilder> Factory {
            get {
                if (m_Factory == null) {
                    lock (objLock) {
                        // Rechecked under the lock so threads that both passed the outer test
                        // don't each build a factory.
                        if (m_Factory == null) {
                            m_Factory = new CBaseFactory<TObj, TBuilder>();
                        }
                    }
                }
                return m_Factory;
            }
        }

        public static void AttachFactory(IBaseFactory<TObj, TBuilder> factory) {
            m_Factory = factory;
        }

        protected static object objLock = new object();
    }


}
