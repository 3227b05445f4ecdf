/*
 * Holds one parent name with one child name; GetContainer returns an empty instance.
 */
using System;

namespace Sigma.Model.Data
{
    public class ParentChild
    {
        public String Parent, Child;

        public static ParentChild GetContainer()
        {
            return new ParentChild();
        }
    }
}
