// Stand-in for Google Play's in-app review: there is no store, so a review flow is granted, logged as shown
// ("Review flow shown") and completes.
using UnityEngine;

namespace Google.Play.Common
{
    public class VoidResult { }

    /// <summary>An operation that has already completed with its result and error.</summary>
    public class PlayAsyncOperation<TResult, TError> : CustomYieldInstruction
    {
        private readonly TResult result;

        public PlayAsyncOperation(TResult result, TError error)
        {
            this.result = result;
            Error = error;
        }

        public TError Error { get; }
        public bool IsDone => true;
        public override bool keepWaiting => false;
        public TResult GetResult() => result;
    }
}

namespace Google.Play.Review
{
    using Google.Play.Common;

    public enum ReviewErrorCode { NoError, ErrorRequestingFlow, ErrorLaunchingFlow }

    public class PlayReviewInfo { }

    public class ReviewManager
    {
        public PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> RequestReviewFlow() =>
            new PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode>(new PlayReviewInfo(), ReviewErrorCode.NoError);

        public PlayAsyncOperation<VoidResult, ReviewErrorCode> LaunchReviewFlow(PlayReviewInfo reviewInfo)
        {
            Debug.Log("Review flow shown");
            return new PlayAsyncOperation<VoidResult, ReviewErrorCode>(new VoidResult(), ReviewErrorCode.NoError);
        }
    }
}
