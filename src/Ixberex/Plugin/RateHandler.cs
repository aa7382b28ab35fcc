/*
 * Supplies a base class whose review and rating-page methods do nothing and whose IsInSandbox
 * returns false. The Android and Editor subclasses both open the RatePanel top panel on a review
 * request. They differ only in the rating page, where Android asks SocialMgr to open the market
 * page and Editor just logs a message. Neither subclass overrides IsInSandbox, so every variant
 * returns false.
 */
using UnityEngine;

namespace Ixberex.Plugin
{
    public class RateHandler
    {
        public RateHandler()
        {

        }

        public virtual void RequestReview()
        {

        }

        public virtual void OpenRatingPage()
        {

        }

        public virtual bool IsInSandbox()
        {
            return false;
        }
    }

    public class RateHandler_Android : RateHandler
    {
        public RateHandler_Android()
        {

        }

        public override void RequestReview()
        {
            UIMgr.S.OpenTopPanel(EngineUI.RatePanel);
        }

        public override void OpenRatingPage()
        {
            SocialMgr.S.OpenMarketRatePage();
        }
    }

    public class RateHandler_Editor : RateHandler
    {
        public RateHandler_Editor()
        {

        }

        public override void RequestReview()
        {
            UIMgr.S.OpenTopPanel(EngineUI.RatePanel);
        }

        public override void OpenRatingPage()
        {
            Log.i("No rating page for editor.");
        }
    }
}
