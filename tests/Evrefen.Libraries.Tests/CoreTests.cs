/*
 * Tests for three Evrefen.Core helpers. The first checks that the JSON serializer round-trips
 * through a string and through a stream. The second checks that the AutoMapper wrapper maps into a
 * new object and into an existing one. The third checks that SimpleCrypto's Rijndael methods
 * round-trip with a short password. Item and ItemModel have the same two properties, so the
 * mapping configuration needs no per-member setup.
 */
using System.IO;
using System.Text;
using AutoMapper;
using Evrefen.Core;
using Xunit;

namespace Evrefen.Libraries.Tests
{
    public class CoreTests
    {
        public class Item
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        public class ItemModel
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        [Fact]
        public void JsonSerializer_RoundTripsThroughTextAndStream()
        {
            IJsonSerializer serializer = new JsonSerializer();
            var json = serializer.Serialize(new Item { Name = "photo", Count = 3 });

            var fromText = serializer.Deserialize<Item>(json);
            Item fromStream;
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                // The stream is left positioned at its end before deserializing. The assertion on
                // Count passes only if the stream overload still reads the whole JSON from the
                // beginning.
                stream.Seek(0, SeekOrigin.End);
                fromStream = serializer.Deserialize<Item>(stream);
            }

            Assert.Equal("photo", fromText.Name);
            Assert.Equal(3, fromStream.Count);
        }

        [Fact]
        public void AutoMapperWrapper_MapsToNewAndExistingObject()
        {
            // AutoMapper pairs Name and Count by their matching property names, so the map needs
            // no extra configuration.
            var configuration = new MapperConfiguration(c => c.CreateMap<Item, ItemModel>());
            Evrefen.Core.IMapper mapper = new AutoMapperWrapper(configuration.CreateMapper());

            var created = mapper.Map<Item, ItemModel>(new Item { Name = "a", Count = 1 });
            var existing = new ItemModel();
            // This overload writes into the instance passed in rather than creating one, which is
            // why the test checks existing.Count.
            mapper.Map(new Item { Name = "b", Count = 2 }, existing);

            Assert.Equal("a", created.Name);
            Assert.Equal(2, existing.Count);
        }

        [Fact]
        public void SimpleCrypto_RoundTripsWithAPasswordShorterThanEightCharacters()
        {
            // "pin1" has four characters, fewer than the eight the test name refers to. Decrypting
            // with the same password must give back the exact plaintext.
            var encrypted = SimpleCrypto.EncryptRijndael("photo list", "pin1");

            Assert.Equal("photo list", SimpleCrypto.DecryptRijndael(encrypted, "pin1"));
        }
    }
}
