/*
 * Display data for a hard currency package: Id and ServicePackageId are read-only, while price,
 * bonus text and colours can be reassigned.
 */
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface IHardCurrencyPackagePresentationData : IIdentifiable {
        ulong Id { get; }
        string Icon { get; }
        ulong ServicePackageId { get; }
        string PriceDisplayString { get; set; }
        string BonusValueString { get; set; }
        Color LabelColor { get; set; }
        Color ButtonColor { get; set; }
    }
}
