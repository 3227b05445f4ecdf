namespace BelnoLor.Skins
{
    /// <summary>
    /// Ids for all the images
    /// </summary>
    public enum AutotestImgIDX
    {
        /// <summary>
        /// The autotest_ device_ local
        /// </summary>
        Autotest_Device_Local = 0,
        /// <summary>
        /// The autotest_ device_ remote
        /// </summary>
        Autotest_Device_Remote = 1,
        /// <summary>
        /// The autotest_ status_ pass
        /// </summary>
        Autotest_Status_Pass = 2,
        /// <summary>
        /// The autotest_ status_ fail
        /// </summary>
        Autotest_Status_Fail = 3,
        /// <summary>
        /// The autotest_ status_ marginal pass
        /// </summary>
        Autotest_Status_MarginalPass = 4,
        /// <summary>
        /// The autotest_ status_ marginal fail
        /// </summary>
        Autotest_Status_MarginalFail = 5,
        /// <summary>
        /// The autotest_ status_ information
        /// </summary>
        Autotest_Status_Info = 6,
        /// <summary>
        /// The autotest_ status_ img idx pass
        /// </summary>
        Autotest_Status_ImgIdxPass = 7,
        /// <summary>
        /// The autotest_ status_ img idx fail
        /// </summary>
        Autotest_Status_ImgIdxFail = 8,
        /// <summary>
        /// The autotest_ status_ img idx marginal pass
        /// </summary>
        Autotest_Status_ImgIdxMarginalPass = 9,
        /// <summary>
        /// The autotest_ status_ img idx marginal fail
        /// </summary>
        Autotest_Status_ImgIdxMarginalFail = 10,
        /// <summary>
        /// The autotest_ status_ img idx information
        /// </summary>
        Autotest_Status_ImgIdxInfo = 11,

        /// <summary>
        /// The autotest_ status_ sphere_ idle
        /// </summary>
        Autotest_Status_Sphere_Idle = 12,
        /// <summary>
        /// The autotest_ status_ sphere_ progress
        /// </summary>
        Autotest_Status_Sphere_Progress = 13,
        /// <summary>
        /// The autotest_ status_ sphere_ pass
        /// </summary>
        Autotest_Status_Sphere_Pass = 14,
        /// <summary>
        /// The autotest_ status_ sphere_ fail
        /// </summary>
        Autotest_Status_Sphere_Fail = 15,
        /// <summary>
        /// The autotest_ status_ sphere_ marginal fail
        /// </summary>
        Autotest_Status_Sphere_MarginalFail = 16,
        /// <summary>
        /// The autotest_ status_ sphere_ marginal pass
        /// </summary>
        Autotest_Status_Sphere_MarginalPass = 17,
        /// <summary>
        /// The autotest_ status_ sphere_ information
        /// </summary>
        Autotest_Status_Sphere_Info = 18,
        /// <summary>
        /// The autotest_ zoom in
        /// </summary>
        Autotest_ZoomIn = 19,
        /// <summary>
        /// The autotest_ zoom out
        /// </summary>
        Autotest_ZoomOut = 20,
        /// <summary>
        /// The mp o_ lightsource
        /// </summary>
        MPO_Lightsource = 21
    };
}
