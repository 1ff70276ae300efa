/*
 * A tag label attached to an archive item, with a numeric id and a name.
 */
namespace PrilaDex.Puchatek.AppClient.Archives
{
    public class Taglabel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
