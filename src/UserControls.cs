/// <summary>
/// Two empty user controls, a menu and a footer, adding no members.
/// </summary>
public class UserControl_Menu : System.Web.UI.UserControl {
}

public class UserControl_Footer : System.Web.UI.UserControl {
}
