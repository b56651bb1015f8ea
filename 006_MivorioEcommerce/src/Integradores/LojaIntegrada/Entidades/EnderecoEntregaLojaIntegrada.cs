/*
 * Extends the address type with the recipient's identity documents and person type. A delivery
 * address therefore carries CPF or CNPJ, state registration and RG alongside the inherited street
 * fields.
 */
using Newtonsoft.Json;
using Mivorio.Mapper.Anotacoes;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class EnderecoEntregaLojaIntegrada : EnderecoLojaIntegrada
    {
        [JsonProperty(PropertyName = "cnpj")]
        public string NumeroCNPJ { get; set; }

        [JsonProperty(PropertyName = "cpf")]
        public string NumeroCPF { get; set; }

        [JsonProperty(PropertyName = "ie")]
        public string NumeroInscricaoEstadual { get; set; }

        [JsonProperty(PropertyName = "nome")]
        public string RazaoSocial { get; set; }

        [JsonProperty(PropertyName = "rg")]
        public string RG { get; set; }

        /// <summary>
        /// Uses the same mapper pairing as the customer's person type, between
        /// TipoPessoaLojaIntegrada and the program's TipoPessoa enum. A missing "tipo" key leaves
        /// the enum value 0.
        /// </summary>
        [MapeamentoSet(TipoMapeamento.Padrao, typeof(TipoPessoaLojaIntegrada))]
        [MapeamentoGet(TipoMapeamento.Padrao, typeof(Mivorio.Ecommerce.Enumeradores.TipoPessoa))]
        [JsonProperty(PropertyName = "tipo")]
        public TipoPessoaLojaIntegrada TipoPessoa { get; set; }
    }
}
