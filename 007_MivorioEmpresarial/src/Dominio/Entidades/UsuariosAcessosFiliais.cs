/*
 * Maps TBL_USUARIOS_ACESSOS_FILIAIS rows to objects pairing cdUsuario with cdFilial and an xAcesso
 * flag; with no primary key declared, LINQ to SQL allows only reads.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades {
    // Tabela Espelho "Acesso dos Usuários por Filiais"
    [Table(Name = "TBL_USUARIOS_ACESSOS_FILIAIS")]
    public class UsuariosAcessosFiliais {
        [Column(Name = "CD_FILIAL")]
        public Int32 cdFilial { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 cdUsuario { get; set; }

        [Column(Name = "DS_FILIAL")]
        public String dsFilial { get; set; }

        [Column(Name = "X_ACESSO")]
        public Boolean xAcesso { get; set; }
    }
}
