using System;

namespace Lorvalor.Client.Common.Attributes {
    /// <summary>
    /// Indicates that members of marked element are implicitly not <c>null</c>
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
    public sealed class ImplicitNotNullAttribute : Attribute {
    }

    /// <summary>
    /// Indicates that the value of marked element could never be <c>null</c>
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Delegate)]
    public sealed class NotNullAttribute : Attribute {
    }

    /// <summary>
    /// Indicates that marked parameter takes the name of a parameter of the calling method
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InvokerParameterNameAttribute : Attribute {
    }

    /// <summary>
    /// Indicates that marked element should be localized or not
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class LocalizationRequiredAttribute : Attribute {
        /// <summary>
        /// The parameterless form means localization is required.
        /// </summary>
        public LocalizationRequiredAttribute() : this(true) {}

        public LocalizationRequiredAttribute(bool required) {
            Required = required;
        }

        public bool Required { get; private set; }
    }


    /// <summary>
    /// Indicates that marked type has its own methods for equality checks,
    /// so simple equality check operator should not be applied to it
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute {
    }

    /// <summary>
    /// Indicates that marked element should require given base type
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    [BaseTypeRequired(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute {
        /// <summary>
        /// Stored as given; NotNull is only an annotation and nothing here checks it.
        /// </summary>
        public BaseTypeRequiredAttribute([NotNull] Type baseType) {
            BaseType = baseType;
        }

        [NotNull]
        public Type BaseType { get; private set; }
    }

    /// <summary>
    /// When applyed to parameter of enumerable type, indicated that iteration over parameter should be stopped AS SOON AS possible
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InstantHandleAttribute : Attribute {
    }

    /// <summary>
    /// Indicates that marked method has no side effects
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PureAttribute : Attribute {
    }

    /// <summary>
    /// Marker with no members; only tools that read it give it meaning.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SourceTemplateAttribute : Attribute {
    }

    /// <summary>
    /// Properties are plain storage with no validation, and several instances may sit on one
    /// target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, AllowMultiple = true)]
    public sealed class MacroAttribute : Attribute {
        public String Expression { get; set; }
        public int Editable { get; set; }

        public String Target { get; set; }
    }

    /// <summary>
    /// AllowMultiple lets an assembly register several formats.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcMasterLocationFormatAttribute : Attribute {
        public AspMvcMasterLocationFormatAttribute(string format) {
            Format = format;
        }

        /// <summary>
        /// Stored as given, without checking the format.
        /// </summary>
        public string Format { get; private set; }
    }
}
