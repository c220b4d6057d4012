/*
 * Kinds of layout element; only GUI is numbered explicitly, so each later member is one above the
 * previous one and Custom is 38. Inserting a member in the middle shifts every value after it.
 */
using System.Collections.Generic;

public enum AccessLayoutType
{
    GUI = 0,
    Panel,
    StylePanel,
    Table,
    Column,
    Row,
    Cell,
    SlidePanel,
    SlidePanelArea,
    SlidePage,
    ScrollPanel,
    ScrollArea,
    ElasticPanel,
    ElasticPanelArea,
    ScrollView,
    HScrollbar,
    HScrollbarLButton,
    HScrollbarRButton,
    HScrollbarArea,
    HScrollbarHandle,
    VScrollbar,
    VScrollbarUButton,
    VScrollbarDButton,
    VScrollbarArea,
    VScrollbarHandle,
    Joystick,
    Text,
    TextInput,
    Label,
    TextField,
    Image,
    Button,
    Checkbox,
    CheckButton,
    List,
    ListItem,
    Combobox,
    Map,
    Custom
}
