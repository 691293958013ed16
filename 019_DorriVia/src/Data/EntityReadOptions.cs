using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// The options that control what Estimating child entities, if any, will be read in from
    /// the Estimating Database while reading an Estimating Parent entity.
    /// </summary>
    public sealed class EntityReadOptions
    {
        readonly ISet<Type> readWithTypes = new HashSet<Type>();
        readonly ISet<PropertyInfo> readWithProperties = new HashSet<PropertyInfo>();

        /// <summary>
        /// Gets or sets the setting that controls whether child entities are read
        /// in automatically at the time the parent entity is read.
        /// </summary>
        /// <remarks>
        /// The default is true.
        /// </remarks>
        public bool LazyReadingEnabled { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether all Est child entities
        /// are read from the database when an Estimating entity is read.
        /// </summary>
        public bool ReadWithAll { get; set; }

        /// <summary>
        /// Reads in the specified known child entity type when an Estimating parent entity
        /// of the same data model is read.
        /// </summary>
        /// <param name="type">The entity type of the child entity to read with.</param>
        public void ReadWithType(Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            if (!IsLazyReadType(type))
            {
                throw new ArgumentException(
                    String.Format(CultureInfo.CurrentCulture, Strings.InvalidReadWithTypeExceptionMsg, type.Name),
                    "type");
            }
            // Sets make repeated registration of the same type or property harmless.
            readWithTypes.Add(type);
            // Only attributes declared directly on the type are read, since inherit is false. Each
            // collection or entity type they name is registered too, so the pair loads from a
            // single call.
            foreach (EntityCollectionTypeAttribute entityCollectionTypeAttribute in 
                Attribute.GetCustomAttributes(type, typeof(EntityCollectionTypeAttribute), false)
                    .OfType<EntityCollectionTypeAttribute>())
            {
                readWithTypes.Add(entityCollectionTypeAttribute.CollectionOrEntityType);
            }
        }

        /// <summary>
        /// Reads in the specified known child entity or collection when an Estimating
        /// parent entity of the same data model is read.
        /// </summary>
        /// <typeparam name="TOwner">The type of the parent entity having a child
        /// entity or collection that is to be read.</typeparam>
        /// <param name="propertyLambda">The property on the parent entity denoting
        /// the child entity or collection to read in.</param>
        public void ReadWithProperty<TOwner>(Expression<Func<TOwner, object>> propertyLambda)
        {
            if (propertyLambda == null) throw new ArgumentNullException(nameof(propertyLambda));
            PropertyInfo propertyInfo = PropertyHelper.GetPropertyInfo(propertyLambda);
            bool isAnEstimatingOwnerPropertyType = typeof(Entity).IsAssignableFrom(propertyInfo.ReflectedType)
                || typeof(ItemCostCategory).IsAssignableFrom(propertyInfo.ReflectedType)
                || typeof(IEntityContainer).IsAssignableFrom(propertyInfo.ReflectedType);
            // Both the child's type and the owner the property was reflected from must be
            // Estimating types.
            if (!IsLazyReadType(propertyInfo.PropertyType) || !isAnEstimatingOwnerPropertyType)
            {
                throw new ArgumentException(
                    String.Format(CultureInfo.CurrentCulture, Strings.InvalidReadWithPropertyExpressionExceptionMsg,
                        propertyLambda),
                    "propertyLambda");
            }
            readWithProperties.Add(propertyInfo);
        }

        internal bool ShouldReadWith(Type containingType, Type propertyType, string propertyName)
        {
            // Checks go from broadest to narrowest. With a null containingType, only ReadWithAll
            // or a registered type can match.
            if (ReadWithAll) return true;
            if (readWithTypes.Contains(propertyType)) return true;
            if (containingType == null) return false;
            // A registered property matches when its reflected type and containingType are in the
            // same hierarchy, in either direction. A property registered on a base owner therefore
            // also applies to derived owners. The property type and name must still match exactly.
            return readWithProperties.Any(p => p.ReflectedType != null
                && (containingType.IsAssignableFrom(p.ReflectedType) || p.ReflectedType.IsAssignableFrom(containingType))
                && p.PropertyType == propertyType && p.Name == propertyName);
        }

        static bool IsLazyReadType(Type type)
        {
            if (typeof(Entity).IsAssignableFrom(type)) return true;
            // Only the immediate base type is inspected. A collection that reaches
            // EntityCollection<> through an intermediate class is not accepted.
            if (type.BaseType == null || !type.BaseType.IsGenericType) return false;
            var genericType = type.BaseType.GetGenericTypeDefinition();
            return genericType != null && typeof(EntityCollection<>).IsAssignableFrom(genericType);
        }
    }
}
