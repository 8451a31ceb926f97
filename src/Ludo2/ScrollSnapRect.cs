using UnityEngine;
using UnityEngine.UI;

namespace Ludo2
{
    /// <summary>
    /// Pages the banners of a horizontal ScrollRect: while enabled it moves to the next page every
    /// few seconds, wrapping after the last one.
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollSnapRect : MonoBehaviour
    {
        public float pageInterval = 3f;

        private ScrollRect scrollRect;
        private int currentPage;

        private void OnEnable()
        {
            scrollRect = GetComponent<ScrollRect>();
            InvokeRepeating(nameof(ShowNextPage), pageInterval, pageInterval);
        }

        private void OnDisable()
        {
            CancelInvoke(nameof(ShowNextPage));
        }

        private void ShowNextPage()
        {
            int pageCount = scrollRect.content.childCount;
            if (pageCount <= 1)
            {
                return;
            }
            currentPage = (currentPage + 1) % pageCount;
            scrollRect.horizontalNormalizedPosition = (float)currentPage / (pageCount - 1);
        }
    }
}
