// Stands in for the SQLite4Unity3d plugin: only what makes `using SQLite4Unity3d;` resolve. The
// served package sqlite-net-pcl (namespace SQLite, the same API) does the work.
global using SQLite;

namespace SQLite4Unity3d
{
}
