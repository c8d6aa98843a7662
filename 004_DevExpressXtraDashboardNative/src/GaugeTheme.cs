/*
 * Sixteen gauge themes; Default is zero and the rest take 1 to 15 in declaration order.
 */
namespace DevExpress.XtraDashboard.Native {
    public enum GaugeTheme {
        Default,
        White,
        DarkNight,
        DeepFire,
        IceColdZone,
        GothicMat,
        ShiningDark,
        AfricaSunset,
        Mechanical,
        SilverBlur,
        PureDark,
        CleanWhite,
        SportCar,
        Military,
        Retro,
        Disco
    }
}
