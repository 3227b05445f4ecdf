/*
 * Holds one parent name with its child names; GetContainer starts Children as an empty list,
 * unlike plain construction.
 */
using System;
using System.Collections.Generic;

namespace Sigma.Model.Data
{
    public class ParentChildren
    {
        public String Parent;
        public List<String> Children;

        public static ParentChildren GetContainer()
        {
            return new ParentChildren() { Children = new List<string>() };
        }
    }
}
