// Stand-in for the GAF animation converter's data types: GAFAtlasData only stores and looks them up.
public class GAFTexturesData { }

public class GAFAtlasElementData { }
