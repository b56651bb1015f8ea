using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.LeitorArquivo.Enumeradores;
using Mivorio.LeitorArquivo.Fabrica;

namespace Mivorio.ArquivosBancarios
{
    /// <summary>
    /// Says which lines of a bank file are the record: the text at Posicao (counted from 1) is
    /// Identificacao. A record may carry several (CNAB 240: record type 3 at 8, segment at 14).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IdentificacaoRegistro : Attribute
    {
        public IdentificacaoRegistro(int posicao, string identificacao)
        {
            Posicao = posicao;
            Identificacao = identificacao;
        }

        public int Posicao { get; }
        public string Identificacao { get; }

        public bool Identifica(string linha)
        {
            return linha.Length >= Posicao - 1 + Identificacao.Length
                && string.CompareOrdinal(linha, Posicao - 1, Identificacao, 0, Identificacao.Length) == 0;
        }
    }

    /// <summary>
    /// Reads the records of type T from the text of a bank return file.
    /// </summary>
    public class LeitorBancario<T> where T : new()
    {
        private readonly string _dadosArquivo;

        public LeitorBancario(string dadosArquivo)
        {
            _dadosArquivo = dadosArquivo;
        }

        /// <summary>
        /// One T for each line that T's IdentificacaoRegistro attributes all match, in file order.
        /// </summary>
        public List<T> LerInformacoes()
        {
            var identificacoes = typeof(T).GetCustomAttributes(typeof(IdentificacaoRegistro), true).Cast<IdentificacaoRegistro>().ToList();
            var linhas = FabricaLeitor.SepararLinhas(_dadosArquivo).Where(x => identificacoes.All(i => i.Identifica(x))).ToList();
            return FabricaLeitor.CriarLeitor(linhas).LerDados<T>(string.Empty, TipoIdentificacao.Texto).ToList();
        }
    }
}
