/// <summary>
/// Pairs a country code with a name, both set by the constructor.
/// </summary>
public class Language {
    
    public string countryCode;
    public string name;

    public Language(string countryCode, string name) {
        this.countryCode = countryCode;
        this.name = name;
    }
}
