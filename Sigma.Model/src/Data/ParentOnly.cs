/*
 * Holds a list of parent names; GetContainer starts it empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace Sigma.Model.Data
{
    public class ParentOnly
    {
        public List<String> ParentList;

        public static ParentOnly GetContainer()
        {
            return new ParentOnly() { ParentList = new List<string>() };
        }
    }
}
