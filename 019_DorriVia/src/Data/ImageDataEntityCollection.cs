namespace DorriVia.Data
{
  /// <summary>
  /// Entity collection: image data.
  /// </summary>
  [EntityCollectionType(typeof(ImageDataEntity))]
  internal sealed class ImageDataEntityCollection : EntityCollection<ImageDataEntity>
  {
  }
}
