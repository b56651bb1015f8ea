using System.Collections.Generic;

namespace Mivorio.Empresarial.Utilitarios.Recursos
{
    /// <summary>
    /// Answer of a business service: whether it went well and the errors its validation found.
    /// </summary>
    public class ServicoResposta
    {
        public bool IsSucesso { get; protected set; }

        public List<ServicoErro> Erros { get; protected set; }

        public static ServicoResposta Factory(bool sucesso, List<ServicoErro> erros)
        {
            return new ServicoResposta { IsSucesso = sucesso, Erros = erros ?? new List<ServicoErro>() };
        }
    }

    /// <summary>
    /// Answer of a business service that also carries the data it produced.
    /// </summary>
    public class ServicoResposta<T> : ServicoResposta
    {
        public T Dados { get; private set; }

        public static ServicoResposta<T> Factory(bool sucesso, List<ServicoErro> erros, T dados)
        {
            return new ServicoResposta<T> { IsSucesso = sucesso, Erros = erros ?? new List<ServicoErro>(), Dados = dados };
        }
    }

    /// <summary>
    /// One error of a service answer: the property it concerns, its message and its code.
    /// </summary>
    public class ServicoErro
    {
        public string NomePropriedade { get; private set; }

        public string MensagemErro { get; private set; }

        public string IdentificacaoErro { get; private set; }

        public static ServicoErro Factory(string nomePropriedade, string mensagemErro, string identificacaoErro)
        {
            return new ServicoErro { NomePropriedade = nomePropriedade, MensagemErro = mensagemErro, IdentificacaoErro = identificacaoErro };
        }

        public static ServicoErro Factory(string mensagemErro, string nomePropriedade)
        {
            return Factory(nomePropriedade, mensagemErro, string.Empty);
        }
    }
}
