/*
 * Stand-in for FindWindow from Windows' user32.dll, for Mono on Linux: it looks for the window
 * by its title among the windows of the X display in $DISPLAY. Mono loads it as libuser32.so.
 */
#include <string.h>
#include <X11/Xlib.h>

/* Returns the first window below theWindow whose name is szWindowName, else 0. The windows of a
   desktop's window manager hold the program's own windows, so the search goes down the tree. */
static Window FindByName(Display *theDisplay, Window theWindow, const char *szWindowName)
{
    Window root, parent, *children = NULL, result = 0;
    unsigned int count, i;
    char *szName;

    if (!XQueryTree(theDisplay, theWindow, &root, &parent, &children, &count))
        return 0;
    for (i = 0; i < count && result == 0; i++)
    {
        if (XFetchName(theDisplay, children[i], &szName) && szName != NULL)
        {
            if (strcmp(szName, szWindowName) == 0)
                result = children[i];
            XFree(szName);
        }
        if (result == 0)
            result = FindByName(theDisplay, children[i], szWindowName);
    }
    if (children != NULL)
        XFree(children);
    return result;
}

/* Like user32's FindWindow: the id of the window titled szWindowName, or 0 when there is none
   or no display opens. The class name is not looked at. */
int FindWindow(const char *szClassName, const char *szWindowName)
{
    Display *theDisplay = XOpenDisplay(NULL);
    Window result;

    if (theDisplay == NULL)
        return 0;
    result = FindByName(theDisplay, DefaultRootWindow(theDisplay), szWindowName);
    XCloseDisplay(theDisplay);
    return (int)result;
}
