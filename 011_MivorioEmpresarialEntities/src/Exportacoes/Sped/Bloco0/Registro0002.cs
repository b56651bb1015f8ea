using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Sped.Bloco0
{
    /// <summary>
    /// SPED record 0002, the industrial establishment's classification, written as a delimited line
    /// (|0002|CLAS_ESTAB_IND|). The property name is the column alias of SpedRepositorio's query.
    /// </summary>
    public class Registro0002 : ConteudoLinha
    {
        public Registro0002()
            : base("")
        { }

        [ValorTexto(Indice = 1)]
        public string Registro { get; } = "0002";

        [ValorTexto(Indice = 2)]
        public string ClassificacaoEstabelebimento { get; set; }
    }
}
