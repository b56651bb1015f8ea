/*
 * Plain data classes that together form a boleto order for the Pagar.me gateway. The order holds
 * the customer with an address, the delivery with an address of the same shape, the items and the
 * payments, and each payment holds one boleto. None of them holds logic, so the values are exactly
 * what the code that fills them sets.
 */
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.BoletosPagarMe.Entidades.Boletos
{
    /// <summary>
    /// O pedido de boleto enviado ao gateway Pagar.me: cliente, entrega, itens (valores em
    /// centavos) e o pagamento por boleto.
    /// </summary>
    public class EnviarPedidoBoleto
    {
        public string ChaveSecreta { get; set; }

        public string ParcelaDescricao { get; set; }

        public ClientePagarMe Cliente { get; set; }

        /// <summary>
        /// The delivery reuses EnderecoPagarMe, so billing and delivery addresses share one shape
        /// and may differ in value.
        /// </summary>
        public Envio Envio { get; set; }

        public List<ItemPagarMe> Itens { get; set; }

        /// <summary>
        /// A list, though each entry can carry only a boleto.
        /// </summary>
        public List<PagamentoPagarMe> Pagamentos { get; set; }
    }

    public class ClientePagarMe
    {
        public string Nome { get; set; }

        public string Email { get; set; }

        public EnderecoPagarMe Endereco { get; set; }
    }

    public class EnderecoPagarMe
    {
        public string Rua { get; set; }

        public string Localizacao { get; set; }

        public string Cep { get; set; }

        public string Cidade { get; set; }

        public string SiglaEstado { get; set; }

        public string SiglaPais { get; set; }
    }

    public class Envio
    {
        public string Descricao { get; set; }

        public string NomeDestinatario { get; set; }

        public string TelefoneDestinatario { get; set; }

        public EnderecoPagarMe Endereco { get; set; }
    }

    public class ItemPagarMe
    {
        public string Descricao { get; set; }

        public int Quantidade { get; set; }

        /// <summary>
        /// Per the class summary, an int in cents: a price of 12.34 goes as 1234.
        /// </summary>
        public int Valor { get; set; }
    }

    public class PagamentoPagarMe
    {
        public BoletoPagarMe Boleto { get; set; }
    }

    public class BoletoPagarMe
    {
        public string Banco { get; set; }

        public string Instrucoes { get; set; }

        public DateTime DataVencimento { get; set; }

        public string NossoNumero { get; set; }

        public string NumeroDocumento { get; set; }

        public string Tipo { get; set; }
    }
}
