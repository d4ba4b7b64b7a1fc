/*
 * Maps the Parse class "DataFileInfo" to a typed object holding a file's name, download URL and
 * hash. The setters are private, so values reach these properties only through Parse itself. Query
 * returns a new query each time it is read.
 */
using Parse;

[ParseClassName("DataFileInfo")]
public class DataFileInfo : ParseObject
{
    public DataFileInfo()
    {
        
    }

    public static ParseQuery<DataFileInfo> Query {
        get
        {
            return new ParseQuery<DataFileInfo>();
        }
    }

    [ParseFieldName("DownloadURL")]
    public string DownloadURL {
        get { return GetProperty<string>("DownloadURL"); }
        private set { SetProperty<string>(value, "DownloadURL");}
    }

    [ParseFieldName("Filename")]
    public string Filename {
        get { return GetProperty<string>("Filename"); }
        private set { SetProperty<string>(value, "Filename");}
    }

    [ParseFieldName("Hash")]
    public string Hash {
        get { return GetProperty<string>("Hash"); }
        private set { SetProperty<string>(value, "Hash");}
    }

}
