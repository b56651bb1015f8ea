using Mivorio.LeitorArquivo.Atributos;
using Mivorio.LeitorArquivo.Enumeradores;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.LeitorArquivo.Enumeradores
{
    /// <summary>
    /// How a line says which record it is: Texto, by the text it starts with.
    /// </summary>
    public enum TipoIdentificacao
    {
        Texto
    }
}

namespace Mivorio.LeitorArquivo
{
    /// <summary>
    /// Reads the lines of a fixed-width file into objects whose properties carry the Dado
    /// attributes.
    /// </summary>
    public class Leitor
    {
        private readonly IEnumerable<string> _linhas;

        public Leitor(IEnumerable<string> linhas)
        {
            _linhas = linhas;
        }

        /// <summary>
        /// One object for each line identified as the record, in the file's order.
        /// </summary>
        public IEnumerable<T> LerDados<T>(string identificacao, TipoIdentificacao tipoIdentificacao) where T : new()
        {
            var propriedades = typeof(T).GetProperties()
                .Select(x => new { Propriedade = x, Dado = (Dado)x.GetCustomAttributes(typeof(Dado), true).FirstOrDefault() })
                .Where(x => x.Dado != null).ToList();

            foreach (var linha in _linhas.Where(x => x.StartsWith(identificacao, System.StringComparison.Ordinal)))
            {
                var dado = new T();
                propriedades.ForEach(x => x.Propriedade.SetValue(dado, x.Dado.Ler(linha)));
                yield return dado;
            }
        }
    }
}
