/*
 * Derives from FormaPagamentoExcecao, so a catch of that base type also catches this one.
 */
namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class ValidarFormaPagamentoExcecao : FormaPagamentoExcecao
    {
        public ValidarFormaPagamentoExcecao(string mensagem)
            : base(mensagem)
        {

        }
    }
}
