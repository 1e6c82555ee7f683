// Client side of the Alert web control: DoneAlert.Show(boxId, text, ms, mode) puts the text into
// the box's text element (boxId + "Text"), shows the box and hides it again after ms milliseconds.
var DoneAlert = {
    Show: function (boxId, text, ms, mode) {
        var box = document.getElementById(boxId);
        document.getElementById(boxId + "Text").innerHTML = text;
        box.style.visibility = (mode == "show") ? "visible" : "hidden";
        setTimeout(function () { box.style.visibility = "hidden"; }, ms);
    }
};
