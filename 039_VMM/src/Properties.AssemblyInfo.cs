// The tests reach SystemManager (internal) and its interfaces.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
