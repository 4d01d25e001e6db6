using System;
using System.Collections.Generic;

namespace ZennoLin.Data
{
    /// <summary>
    /// Maps a builder's Type string to the builder and creates objects by that name.
    /// </summary>
    public class CBaseFactory<TObj, TBuilder> : IBaseFactory<TObj, TBuilder>
        where TBuilder : IBaseBuilder<TObj>
    {
        #region [  Fields  ]

        /// <summary>
        /// Keep the builders in a Dictionary so future filters can be added with minimum fuss.
        /// </summary>
        protected Dictionary<string, TBuilder> m_Builders = new Dictionary<string, TBuilder>();
        #endregion
        #region [  Method  ]

        /// <summary>
        /// Add a builder to the factory.
        /// </summary>
        /// <param name="builder">The builder to add.</param>
        public virtual void AddBuilder(TBuilder builder)
        {
            // Keys are the builder's Type value, so each type may have only one builder unless
            // replace is requested.
            if (!m_Builders.ContainsKey(builder.Type))
            {
                m_Builders.Add(builder.Type, builder);
            }
            else
            {
                string message = String.Format("Duplicate builder for: {0} ", builder.Type);
                throw new InvalidOperationException(message);
            }
        }

        /// <summary>
        /// Add a builder to the factory.
        /// </summary>
        /// <param name="builder">The builder to add.</param>
        /// <param name="replace">Allows you to specify if you would like to replace any duplicate builder types.</param>
        public virtual void AddBuilder(TBuilder builder, bool replace)
        {
            // With replace false this behaves like the one-argument overload and throws on a
            // duplicate.
            if (!replace)
            {
                AddBuilder(builder);
            }
            else
            {
                if (!m_Builders.ContainsKey(builder.Type))
                {
                    m_Builders.Add(builder.Type, builder);
                }
                else
                {
                    // The newer builder replaces the old one for that type.
                    m_Builders[builder.Type] = builder;
                }
            }
        }

        public virtual TBuilder GetBuilder(string type)
        {
            // Returns default(TBuilder), null for reference types, when the type is unknown; a
            // null type key throws.
            TBuilder builder = default(TBuilder);
            m_Builders.TryGetValue(type, out builder);
            return builder;
        }

        /// <summary>
        /// Creates an instance of the object defined by the string.
        /// </summary>
        public virtual TObj Create(string type)
        {
            TBuilder builder = GetBuilder(type);
            // A value-type TBuilder is never null here, so an unknown type would reach Build on a
            // default value.
            if (builder != null)
            {
                return builder.Build();
            }
            else
            {
                string message = String.Format("There is no builder available for the: {0} ", type);
                throw new InvalidOperationException(message);
            }
        }

        /// <summary>
        /// Creates an instance of the object defined by the string.
        /// </summary>
        public virtual TObj Create(string type, object[] constructorValues)
        {
            TBuilder builder = GetBuilder(type);
            if (builder != null)
            {
                return builder.Build(constructorValues);
            }
            else
            {
                string message = String.Format("There is no builder available for the: {0} ", type);
                throw new InvalidOperationException(message);
            }
        }

        /// <summary>
        /// Gets an ICollection instance of all the builders.
        /// </summary>
        /// <returns></returns>
        public virtual ICollection<TBuilder> GetAllBuilders()
        {
            // A live view of the dictionary; adding builders while enumerating it throws.
            return m_Builders.Values;
        }

        public virtual ICollection<string> GetAllBuilderTypes()
        {
            return m_Builders.Keys;
        }

        #endregion
    }
}
