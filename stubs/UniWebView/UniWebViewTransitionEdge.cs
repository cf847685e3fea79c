// Stand-in for UniWebViewTransitionEdge.
public enum UniWebViewTransitionEdge { None, Top, Left, Bottom, Right }
