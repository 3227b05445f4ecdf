/*
 * Defines a property attribute that carries one DesignerSerializationVisibility value and exposes
 * shared instances for the three values. The static constructor builds those instances, and
 * Default points at the same object as Visible. Equals and GetHashCode both use only the stored
 * value, so two separately built attributes with the same value compare equal.
 */
using System;

namespace System.ComponentModel
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DesignerSerializationVisibilityAttribute : Attribute
    {
        public static readonly DesignerSerializationVisibilityAttribute Content;
        public static readonly DesignerSerializationVisibilityAttribute Default;
        public static readonly DesignerSerializationVisibilityAttribute Hidden;
        public static readonly DesignerSerializationVisibilityAttribute Visible;

        static DesignerSerializationVisibilityAttribute()
        {
            Content = new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content);
            Hidden = new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden);
            Visible = new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible);
            // Default is the Visible instance itself, so Default == Visible holds by reference as
            // well as by value.
            Default = Visible;
        }

        private DesignerSerializationVisibility m_visibility;
        public DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility visiblity)
        {
            this.m_visibility = visiblity;
        }

        public DesignerSerializationVisibility Visibility
        {
            get { return m_visibility; }
        }

        public override bool Equals(object o)
        {
            // The reference check returns early when the object is compared with itself; any other
            // attribute of this type falls through to the value comparison.
            if (o == this)
            {
                return true;
            }

            DesignerSerializationVisibilityAttribute attribute = o as DesignerSerializationVisibilityAttribute;
            return ((attribute != null) && (attribute.Visibility == this.m_visibility));
        }

        /// <summary>
        /// The hash comes from the same field that Equals compares, so attributes that compare
        /// equal also hash equal.
        /// </summary>
        public override int GetHashCode()
        {
            return this.m_visibility.GetHashCode();
        }
    }
}
