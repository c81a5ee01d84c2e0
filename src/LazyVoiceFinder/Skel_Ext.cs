// TEMPORARY placeholder (removed by the outside-code stubs work)
namespace KaoriYa.Migemo { public class Migemo {} }
namespace NAudio.Vorbis { public class VorbisWaveReader {} }
