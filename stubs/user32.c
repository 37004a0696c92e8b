/* Stands for the Windows user32.dll calls Library makes (page.win_MouseDown,
 * textbox.textbox_MouseDown). Mono on Linux has no user32, so these do nothing. */

int SendMessage(void *hWnd, int Msg, int wParam, int lParam)
{
    return 0;
}

int ReleaseCapture(void)
{
    return 0;
}

int HideCaret(void *hWnd)
{
    return 0;
}
