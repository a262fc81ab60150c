/*
 * Declares the callback signatures for document closing, changing and saving, model changes and
 * zoom requests, plot data and completion, and selection changes with description text.
 */
using System.Collections;
using System.Windows.Forms;

public delegate bool CloseDocumentDelegate();
public delegate void DocumentChangedDelegate();
public delegate DialogResult DocumentSaveDelegate();
public delegate void ModelChangedDelegate();
public delegate void ModelRequestsZoomToFitDelegate(object sender);
public delegate void POIChangedDelegate();
public delegate Hashtable PlotDictionaryDelegate();
public delegate void PlotDoneDelegate();
public delegate void SelectionChangedDelegate(SelectableObject sender);
public delegate void SelectionDisplayDelegate(string description);
