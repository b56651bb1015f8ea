/*
 * Import row for an entity: name and fantasia, cpfCnpj, address, IE and municipal registration,
 * DDD and phone, e-mail, the xTipo and xAtivo ints, user codes, filial data and dataAtualizacao.
 */
using Mivorio.Empresarial.Enumerador;
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.ImportacaoDados
{
    public class ImportacaoEntidade
    {
        public string descricaoEntidade { get; set; }
        public string descricaoFantasia { get; set; }
        public string cpfCnpj { get; set; }
        public string descricaoEndereco { get; set; }
        /// <summary>
        /// The CEP exists twice, as string descricaoCep and int numeroCep, with no link between
        /// them; as an int, a CEP text 01234567 becomes 1234567 and loses its leading zero.
        /// </summary>
        public string descricaoCep { get; set; }
        public int numeroCep { get; set; }
        public int codigoCidade { get; set; }
        public string numeroNumero { get; set; }
        public string descricaoComplemento { get; set; }
        public string descricaoBairro { get; set; }
        public string numeroIE { get; set; }
        public string numeroInscricaoMunicipal { get; set; }
        public string numeroDDD { get; set; }
        public string numeroTelefone { get; set; }
        public string descricaoEmail { get; set; }
        public int xTipo { get; set; }
        public int xAtivo { get; set; }
        public int codigoUsuario { get; set; }
        public int codigoUsuarioAT { get; set; }
        public int codigoFilial { get; set; }
        public string descricaoFilialEntidade { get; set; }
        public DateTime dataAtualizacao { get; set; }
    }
}
