using System;
// ReSharper disable once RedundantUsingDirective
using UnityEngine;


namespace LanroTra.Utility.TypeReferences
{
    /// <summary>
    ///     Abstract base class for attributes to impose a certain Type constraint on a Type. Subclass and override the
    ///     isConstraintSatisfied(Type) method to provide custom type validation.
    /// </summary>
    public abstract class ClassTypeConstraintAttribute : PropertyAttribute
    {
        private ClassGrouping _grouping;
        /// <summary>
        ///     Gets or sets a ClassGrouping to group types by in the dropdown. Grouping has no performance related implications.
        /// </summary>
        public ClassGrouping Grouping { get => _grouping; set => _grouping = value; }
        /// <summary>
        /// Defaults to false, so abstract types are rejected unless a use site sets AllowAbstract.
        /// </summary>
        private bool _allowAbstract;
        /// <summary>
        ///     Gets or sets a value indicating whether abstract classes are included in the dropdown's types to select from.
        ///     Defaults to false.
        /// </summary>
        public bool AllowAbstract { get => _allowAbstract; set => _allowAbstract = value; }
        

        /// <summary>
        ///     Override to impose a type constraint on a Type.
        /// </summary>
        /// <param name="type">The Type object to validate.</param>
        /// <returns>True if the type satisfies the type constraint imposed by this attribute, false otherwise.</returns>
        public virtual bool IsConstraintSatisfied(Type type)
        {
            // Every non-abstract type passes. Abstract types pass only when AllowAbstract is set.
            // Interfaces also report IsAbstract, so they are excluded by default too.
            return !type.IsAbstract || AllowAbstract;
        }
    }
}
