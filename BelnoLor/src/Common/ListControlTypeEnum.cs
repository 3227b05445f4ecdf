using System;
namespace BelnoLor.Common
{
    /// <summary>
    /// Operator type since LBT is treated as an operator
    /// </summary>
    public enum ListControlTypeEnum
    {
        /// <summary>
        /// Enum site
        /// </summary>
        Site,
        /// <summary>
        /// Enum operator
        /// </summary>
        Operator,
        /// <summary>
        /// Enum lbt
        /// </summary>
        Lbt,
        /// <summary>
        /// Enum_CUSTOM_LIMIT
        /// </summary>
        CustomLimit,
        /// <summary>
        /// Enum_CUSTOM_CABLE_COPPER
        /// </summary>
        CustomCopperCable,
        /// <summary>
        /// Enum_CUSTOM_CABLE_FIBER
        /// </summary>
        CustomFiberCable,
        /// <summary>
        /// Enum_CUSTOM_CONNECTOR_COPPER
        /// </summary>
        CustomCopperConnector,
        /// <summary>
        /// Ms site tasks enum
        /// </summary>
        ZalronexTasks,
        /// <summary>
        /// The delete license enum
        /// </summary>
        DeleteLic
    };
}
