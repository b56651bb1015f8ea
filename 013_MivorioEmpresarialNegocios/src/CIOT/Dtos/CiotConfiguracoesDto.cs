/*
 * Carries one CIOT configuration record between the CiotConfiguracoes table type and callers;
 * CiotConfiguracoesMap maps it both ways, and its table-to-DTO map ignores NomeUsuario and
 * NomeUsuarioAtualizou.
 */
using Mivorio.Empresarial.Utilitarios.Enums.CIOT;
using System;

namespace Mivorio.Empresarial.Negocios.CIOT.Dtos
{
    public class CiotConfiguracoesDto
    {
        public int? Codigo { get; set; }
        public int? CodigoFilial { get; set; }
        public ECiotAmbiente NumeroAmbiente { get; set; }
        public int NumeroVersao { get; set; }
        public int CodigoUsuario { get; set; }
        public string NomeUsuario { get; set; }
        public int CodigoUsuarioAtualizou { get; set; }
        public string NomeUsuarioAtualizou { get; set; }
        public DateTime? DataCadastro { get; set; }
        public DateTime? DataAtualizacao { get; set; }
    }
}
