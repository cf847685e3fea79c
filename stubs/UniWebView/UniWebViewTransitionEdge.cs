// Stand-in for UniWebViewTransitionEdge.
public enum UniWebViewTransitionEdge { None, Bottom = 3 }
