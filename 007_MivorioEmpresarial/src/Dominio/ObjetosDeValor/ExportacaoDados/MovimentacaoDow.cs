/*
 * Flat movement record in which each instance carries one product line together with the full
 * document data: a company cnpj and razaoSocial, document number, series and emission date, client
 * and seller identity and address, and then the product's CFOP, unit, quantity and values. Two
 * products on the same document therefore repeat all document and client fields, and the class
 * only holds values with no checks.
 */
using Mivorio.Empresarial.Enumerador;
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.ExportacaoDados
{
    public class MovimentacaoDow
    {
        public string cnpj { get; set; }
        public string razaoSocial { get; set; }
        public string numeroDocumento { get; set; }
        public string serieDocumento { get; set; }
        public DateTime dataEmissao { get; set; }
        /// <summary>
        /// tipoOperacao, formaPagamento and tipoCliente are plain ints rather than enum types, so
        /// any int value is accepted here.
        /// </summary>
        public int tipoOperacao { get; set; }
        public int formaPagamento { get; set; }
        public string cpfcnpjCliente { get; set; }
        public string cpfcnpjVendedor { get; set; }
        public string nomeVendedor { get; set; }
        public int tipoCliente { get; set; }
        public string razaoSocialCliente { get; set; }
        public string ieCliente { get; set; }
        public string telefoneCliente { get; set; }
        public string emailCliente { get; set; }
        public string cepCliente { get; set; }
        public int codigoMunicipioCliente { get; set; }
        public string ufCliente { get; set; }
        public string municipioCliente { get; set; }
        public string enderecoCliente { get; set; }
        public string numeroEnderecoCliente { get; set; }
        public string complementoEnderecoCliente { get; set; }
        public string bairroCliente { get; set; }
        public long codigoProduto { get; set; }
        public string descricaoProduto { get; set; }
        public int codigoCFOP { get; set; }
        public string descricaoCFOP { get; set; }
        public string unidadeMedida { get; set; }
        public decimal quantidadeFaturada { get; set; }
        public decimal valorTotal { get; set; }
        public decimal valorDesconto { get; set; }
        /// <summary>
        /// valorUnitario is a double while quantidadeFaturada, valorTotal and valorDesconto are
        /// decimal, so C# needs an explicit cast to combine them, as in (decimal)valorUnitario *
        /// quantidadeFaturada, and a double cannot hold a price such as 0.1 exactly.
        /// </summary>
        public double valorUnitario { get; set; }
        public string naturezaOperacao { get; set; }
    }
}
