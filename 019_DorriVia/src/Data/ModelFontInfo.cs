namespace DorriVia.Data
{
   /// <summary>
   /// Describes a font for model field text as it is encoded in the model.xml file.
   /// </summary>
   public sealed class ModelFontInfo
   {
      private ModelFontInfo(double pointSize, bool bold, bool italic, bool underline,
         string faceName)
      {
         this.PointSize = pointSize;
         this.Bold = bold;
         this.Italic = italic;
         this.Underline = underline;
         this.FaceName = faceName;
      }

      /// <summary>
      /// Gets a value indicating the point size of the font.
      /// </summary>
      public double PointSize
      {
         get;
      }

      /// <summary>
      /// Gets a value indicating whether the font should appear in bold style.
      /// </summary>
      public bool Bold
      {
         get;
      }

      /// <summary>
      /// Gets a value indicating whether the font should appear in italic style.
      /// </summary>
      public bool Italic
      {
         get;
      }

      /// <summary>
      /// Gets a value indicating whether the font should appear in underline style.
      /// </summary>
      public bool Underline
      {
         get;
      }

      /// <summary>
      /// Gets a value indicating the name of the typeface family of the font.
      /// </summary>
      public string FaceName
      {
         get;
      }

      /// <summary>
      /// Reads the format: optional digits giving the point size in hundredths, style letters b, i,
      /// u in any order and case, then '-' and the face name. Returns null on any other character,
      /// a missing '-', or an empty face name. Example: "1000B-Arial" gives 10.0 pt bold Arial.
      /// </summary>
      internal static ModelFontInfo TryParse(string encodedFont)
      {
         var pointSize = 0;
         var bold = false;
         var italic = false;
         var underline = false;

         // Throws on a null argument; an empty string returns null.
         for (var i = 0; i < encodedFont.Length; i++)
         {
            char c = encodedFont[i];

            switch (c)
            {
               case 'b':
               case 'B':
                  bold = true;
                  break;

               case 'i':
               case 'I':
                  italic = true;
                  break;

               case 'u':
               case 'U':
                  underline = true;
                  break;

               case '-':
                  {
                     // All text after the first '-' is the face name; leading dashes are trimmed,
                     // but dashes later in the name are kept.
                     var faceName = encodedFont.Substring(i);
                     faceName = faceName.TrimStart(new[] { '-' });
                     if (string.IsNullOrWhiteSpace(faceName))
                        return null;

                     return new ModelFontInfo((double)pointSize / 100, bold, italic, underline, faceName);
                  }

               default:
                  {
                     if (!char.IsDigit(c))
                        return null;

                     // Digits accumulate as a decimal number even when split by style letters
                     // ("10b00" gives 1000); long digit runs can overflow int.
                     pointSize = pointSize * 10 + (c - '0');
                     break;
                  }
            }
         }

         return null;
      }
   }
}
