/*
 * Integer IDs for metamap routes, numbered 0 to 14 with no duplicates.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence.Routes
{
  public static class MetaMapRouteIDs
  {
    #region Metamap routes
    /// <summary>
    /// 0 equals default(int), so an unassigned route field reads as INVALID_ROUTE.
    /// </summary>
    public static int INVALID_ROUTE = 0;
    /// <summary>
    /// These are mutable static fields, not const, so they can be reassigned at runtime and cannot
    /// be used as switch case labels.
    /// </summary>
    public static int DEV_ROUTE_1 = 1;
    public static int DEV_ROUTE_2 = 2;
    public static int DEV_ROUTE_3 = 3;
    public static int DEV_ROUTE_4 = 4;
    public static int DEV_ROUTE_5 = 5;
    public static int DEV_ROUTE_6 = 6;
    public static int DEV_ROUTE_7 = 7;
    public static int DEV_ROUTE_8 = 8;
    public static int DEV_ROUTE_9 = 9;

    public static int ROUTE_0 = 10;
    public static int ROUTE_AREA2_CONVOY = 11;
    public static int ROUTE_AREA3_BLACKMERC_CONVOY = 12;
    public static int ROUTE_AREA3_RESEARCHLAB_CONVOY = 13;
    public static int ROUTE_AREA3_HARBOR_CONVOY = 14;
    #endregion
  }
}
