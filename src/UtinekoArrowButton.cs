/*
 * Arrow buttons for the cat-selection row. Each press scrolls by one page, the width of
 * iconMaker.rowCount buttons spaced UtinekoKindButtonMaker.betweenX apart. Nothing happens while a
 * scroll is still easing or when the maker reports no further page.
 */
using UnityEngine;

public class UtinekoArrowButton : ArrowButton{
    public override void PushNext()
    {
        if (buttonScroll.isEasing == true)
            return;
        if (iconMaker.CheckCanScrollNext() == true)
        {
            Vector2 pos = new Vector2(0, 0);
            UtinekoKindButtonMaker maker = GameObject.FindObjectOfType<UtinekoKindButtonMaker>();

            pos.x = maker.betweenX;
            Vector2 scrollPos = new Vector2();
            // Next moves the content toward negative x and Back toward positive x; with rowCount 4
            // and betweenX 150 these give -600 and 600.
            scrollPos.x = -iconMaker.rowCount * pos.x;
            buttonScroll.SetUpScrollPos(scrollPos, 0, TYPE.TYPE_NEKO);

        }
    }
    public override void PushBack()
    {
        if(buttonScroll.isEasing == true)
            return;
        if (iconMaker.CheckCanScrollBack() == true)
        {
            Vector2 pos = new Vector2(0, 0);
            UtinekoKindButtonMaker maker = GameObject.FindObjectOfType<UtinekoKindButtonMaker>();

            pos.x = maker.betweenX;
            Vector2 scrollPos = new Vector2();
            scrollPos.x = iconMaker.rowCount * pos.x;
            buttonScroll.SetUpScrollPos(scrollPos, 0, TYPE.TYPE_NEKO);
        }
    }

    public void SetButtonMaker(ButtonMaker maker)
    {
        buttonMaker = maker;
    }
}
