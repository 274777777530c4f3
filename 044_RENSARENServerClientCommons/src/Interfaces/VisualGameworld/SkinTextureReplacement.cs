/*
 * A serializable record naming a material, a texture slot on it and the texture to put there; the
 * properties store the strings as given, with no validation.
 */
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
  [Serializable]
  public class SkinTextureReplacement
  {
    #region Members

    private string mMaterial;
    private string mTextureSlot;
    private string mReplacementTexture;

    #endregion

    #region Properties

    public string Material
    {
      get
      {
        return mMaterial;
      }

      set
      {
        mMaterial = value;
      }
    }

    public string TextureSlot
    {
      get
      {
        return mTextureSlot;
      }

      set
      {
        mTextureSlot = value;
      }
    }

    public string ReplacementTexture
    {
      get
      {
        return mReplacementTexture;
      }

      set
      {
        mReplacementTexture = value;
      }
    }
    #endregion
  }
}
