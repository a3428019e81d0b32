/*
 * Holds one cross-promotion entry, with its resource URLs as an array, and declares the promotion
 * type, layout mode and company enums.
 */
namespace Percent
{
    public struct CrossPromotionData
    {

        internal int gameId;
        internal PromotionType type;
        internal string[] resourceUrl;
        internal string storeUrl;
        internal int rId;

    }
    public enum PromotionType
    {

        IMAGE,    // 이미지 배너
        SLIDE,    // 슬라이딩 배너
        VIDEO,
        PLAYABLE,
        BADGE     // 배지

    }

    public enum Mode
    {
        VERTICAL,
        HORIZONTAL
    }

    public enum Company
    {
        Percent,
        BELDAVO
    }

}
