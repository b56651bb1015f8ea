namespace Mivorio.Empresarial.Entities.Excecoes
{
    /// <summary>
    /// Exceção para validar quando o valor do valor é diferente do valor que foi gerado as parcelas
    /// </summary>
    public class ValorPagamentoExcecao : PagamentoExcecao
    {
        /// <summary>
        /// Payment error for a value that does not match the instalments; catching PagamentoExcecao
        /// covers it.
        /// </summary>
        public ValorPagamentoExcecao(string mensagem)
            : base(mensagem)
        {
        }
    }
}
