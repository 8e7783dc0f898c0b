namespace SysaVo.DravoTec.Wrapper.GalleryObj {
    /// <summary>
    /// None is zero, so a default value explodes nothing.
    /// </summary>
    public enum ExplodingMode {
        None = 0,               // no series is exploded
        All = 1,                // all the series are exploded
        First = 2,              // only the first series is exploded
        Last = 3,               // only the last series is exploded
    }
}
