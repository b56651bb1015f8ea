/*
 * Holds one contracting party attached to a CIOT through CodigoCiot and CodigoItem.
 * CiotContratantesMap's table-to-DTO map ignores DescricaoContratante, CpfCnpjContratante and both
 * user names, so that map does not set them.
 */
using System;

namespace Mivorio.Empresarial.Negocios.CIOT.Dtos
{
    public class CiotContratantesDto
    {
        public int? Codigo { get; set; }
        public int CodigoCiot { get; set; }
        public int? CodigoContratante { get; set; }
        public string DescricaoContratante { get; set; }
        public string CpfCnpjContratante { get; set; }
        public int CodigoItem { get; set; }
        public int CodigoUsuario { get; set; }
        public string NomeUsuario { get; set; }
        public int CodigoUsuarioAtualizou { get; set; }
        public string NomeUsuarioAtualizou { get; set; }
        public DateTime? DataCadastro { get; set; }
        public DateTime? DataAtualizacao { get; set; }
    }
}
