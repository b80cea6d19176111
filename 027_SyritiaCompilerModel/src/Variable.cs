namespace Syritia.Compiler.Model
{
    public class Variable
    {
        public Variable(string name, string type)
        {
            this.Name = name;
            this.Type = type;
        }

        public string Name { get; set; }

        public string Type { get; set; }

        public override string ToString()
        {
            return this.Name + " : " + this.Type;
        }
    }
}
