/*
 * Drives a draggable bandage UI element that snaps onto a target once dragged close enough, then
 * shows a folded image and sets a flag on its parent ToolController while placed. The first
 * selection records the resting anchored position. While selected and not placed, Update checks
 * distance to the target every frame. Deselecting or swapping restores the recorded position and
 * the unfolded image. The parent must carry a ToolController.
 */
using UnityEngine;
using UnityEngine.UI;

public class BandageController : MonoBehaviour {
    public bool selected;
    public GameObject target;
    public GameObject bandageFolded;
    public float targetOffset = 0.5f;
    public bool isOnTarget;
    /// <summary>
    /// Resting anchored position, set on the first selection and restored by OnDeselected and
    /// OnSwap; it stays Vector3.zero if the bandage was never selected.
    /// </summary>
    Vector3 initailPosition;

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
        if (!isOnTarget && selected) {
            // Each axis is checked separately, so the snap area is a square and z is ignored: with
            // offset 0.5, dx 0.4 and dy 0.3 snaps, but dx 0.6 does not.
            if (Mathf.Abs(transform.position.x - target.transform.position.x) < targetOffset) {
                if (Mathf.Abs(transform.position.y - target.transform.position.y) < targetOffset) {
                    OnTarget();
                }
            }
        }

    }

    public void OnSelected() {
        if (selected) {
            if (isOnTarget) {
                // Because the flag is cleared here, the target's image is hidden only on the first
                // reselection after placing.
                if (transform.parent.GetComponent<ToolController>().isDragStayInteractReturn) {
                    transform.parent.GetComponent<ToolController>().isDragStayInteractReturn = false;
                    target.GetComponent<Image>().enabled = false;
                }
                gameObject.GetComponent<Animator>().Play("Idle");
            }
        } else {
            // Only the first selection captures the position, before any dragging moves the
            // bandage.
            initailPosition = gameObject.GetComponent<RectTransform>().anchoredPosition3D;
            selected = true;
        }
    }

    public void OnDeselected() {
        if (!isOnTarget) {
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = initailPosition;
            gameObject.GetComponent<Image>().enabled = true;
            bandageFolded.SetActive(false);
            selected = false;
        } else {
            transform.parent.GetComponent<ToolController>().isDragStayInteractReturn = false;
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = initailPosition;
            gameObject.GetComponent<Image>().enabled = true;
            bandageFolded.SetActive(false);
            isOnTarget = false;
            // This branch never clears selected, so a later OnSelected takes the first branch and
            // does not record the position again.
            if (selected) {
                SoundManager.Instance.PlaySound("ouch!");
            }
        }
    }

    public void OnTarget() {
        if (!isOnTarget) {
            isOnTarget = true;
            transform.parent.GetComponent<ToolController>().isDragStayInteractReturn = true;
            gameObject.GetComponent<Image>().enabled = false;
            bandageFolded.SetActive(true);
            // Snaps x and y to the target and keeps the bandage's own z.
            transform.position = new Vector3(target.transform.position.x, target.transform.position.y, transform.position.z);
            transform.parent.GetComponent<ToolController>().selected = false;
            gameObject.GetComponent<Animator>().Play("BandageRemovalHint");
        }
    }

    /// <summary>
    /// Works like OnDeselected, but plays no sound and, when the bandage was placed, resets the
    /// animation to Idle.
    /// </summary>
    public void OnSwap() {
        if (!isOnTarget) {
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = initailPosition;
            gameObject.GetComponent<Image>().enabled = true;
            bandageFolded.SetActive(false);
            selected = false;
        } else {
            transform.parent.GetComponent<ToolController>().isDragStayInteractReturn = false;
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = initailPosition;
            gameObject.GetComponent<Image>().enabled = true;
            bandageFolded.SetActive(false);
            isOnTarget = false;
            gameObject.GetComponent<Animator>().Play("Idle");
        }
    }
}
