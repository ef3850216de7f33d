/*
 * A small replacement for the JSONObject class that LanguigeSystem parses its language file with:
 * only the members it calls. System.Text.Json does the parsing.
 */
using System.Text.Json;

public class JSONObject {
    public string str;
    private JsonElement element;

    // The depth limit and the two flags are taken as given and not used.
    public JSONObject(string json, int depth, bool flagA, bool flagB) : this(JsonDocument.Parse(json).RootElement) {
    }

    private JSONObject(JsonElement element) {
        this.element = element;
        if (element.ValueKind == JsonValueKind.String) {
            str = element.GetString();
        }
    }

    // The field's value, or null where there is no such field.
    public JSONObject GetField(string key) {
        return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement field) ? new JSONObject(field) : null;
    }

    public override string ToString() {
        return element.GetRawText();
    }
}
