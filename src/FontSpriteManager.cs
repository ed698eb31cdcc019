using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out the glyph textures that the GUI text is spelled with. fontCharacters lists the
/// characters in the order of both sprite arrays.
/// </summary>
public class FontSpriteManager : MonoBehaviour
{
    public static FontSpriteManager instance;
    public static Dictionary<char, Texture> fontSprites; // NormalFont glyphs by character

    public string fontCharacters;
    public Texture[] normalFontSprites;
    public Texture[] totalScoreFontSprites;

    private Dictionary<char, Texture> totalScoreFontSpritesByChar;

    void Awake()
    {
        instance = this;
        fontSprites = new Dictionary<char, Texture>();
        totalScoreFontSpritesByChar = new Dictionary<char, Texture>();
        for (int i = 0; i < fontCharacters.Length; i++)
        {
            fontSprites[fontCharacters[i]] = normalFontSprites[i];
            totalScoreFontSpritesByChar[fontCharacters[i]] = totalScoreFontSprites[i];
        }
    }

    public Texture GetFontCharacter(string fontName, char character)
    {
        if (fontName == "TotalScoreFont")
        {
            return totalScoreFontSpritesByChar[character];
        }
        return fontSprites[character];
    }
}
