/*
 * Plain, unmapped shape of an entity record for an external API. It carries identity and tax
 * numbers, address and contact fields, a seller link, segment and network ids, status flags
 * including the carrier marker, and the last change time.
 */
using System;
using Mivorio.Empresarial.BD.Enumeradores;

namespace Mivorio.Empresarial.BD.Tabelas.MercosMobile
{
    public class EntidadeApi
    {
        public int Codigo { get; set; }
        public int CodigoFilial { get; set; }
        public string RazaoSocial { get; set; }
        public string NomeFantasia { get; set; }
        public string Tipo { get; set; }
        public string Cnpj { get; set; }
        public string InscricaoEstadual { get; set; }
        public string Suframa { get; set; }
        public string Rua { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Cep { get; set; }
        public string Bairro { get; set; }
        public string Email { get; set; }
        public string Telefone { get; set; }
        public string Cidade { get; set; }
        public string Estado { get; set; }
        public string Observacao { get; set; }
        public string NomeExcecaoFiscal { get; set; }
        public string FiliaisEntidade { get; set; }
        /// <summary>
        /// Vendedor, SegmentoId and MotivoBloqueio are nullable, so an absent value is null, while
        /// RedeId reads as 0 when unset.
        /// </summary>
        public int? Vendedor { get; set; }
        public bool VendedorVinculado { get; set; }
        public int? SegmentoId { get; set; }
        public int RedeId { get; set; }
        public bool BloqueadoB2b { get; set; }
        public bool Excluido { get; set; }
        public bool Bloqueado { get; set; }
        public int? MotivoBloqueio { get; set; }
        public bool Ativo { get; set; }
        public DateTime UltimaAlteracao { get; set; }
        public bool Transportador { get; set; }
        /// <summary>
        /// A long?, wider than the int Codigo, so null stands for no external code.
        /// </summary>
        public long? CodigoIntegracaoMercos { get; set; }
    }
}
