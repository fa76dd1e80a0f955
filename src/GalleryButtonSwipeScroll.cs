/*
 * Turns a flick on the gallery list into paging: a left flick calls PushNext and a right flick
 * calls PushBack on the ArrowButton of the grandparent object.
 */
using UnityEngine;

public class GalleryButtonSwipeScroll : SwipeManager {
    ArrowButton button;

    //スワイプした時にリストを変更します
    public override void Flick()
    {
        // Looked up on every flick, so this object must sit exactly two levels below the
        // ArrowButton.
        button = transform.parent.parent.GetComponent<ArrowButton>();

        switch(direction){
            case Swipe.DIRECTION.FLICK_LEFT:
                button.PushNext();
                break;
            case Swipe.DIRECTION.FLICK_RIGHT:
                button.PushBack();
                break;
        }
    }
}
