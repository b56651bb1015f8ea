/*
 * Maps UsuariosPermissoesFiliais with DapperExtensions' ClassMapper directly, unlike the
 * EntidadeBaseMapper mappers, naming every column by hand. AutoMap is not called, so any entity
 * property not listed here stays unmapped.
 */
using DapperExtensions.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class UsuariosPermissoesFiliaisMapper : ClassMapper<UsuariosPermissoesFiliais>
    {
        public UsuariosPermissoesFiliaisMapper()
        {
            Map(o => o.cdCampo).Column("CD_CAMPO");
            // The three Assigned keys, user, branch and form, form a composite key; Assigned means
            // the caller sets their values before an insert.
            Map(o => o.cdCodusuario).Column("CD_CODUSUARIO").Key(KeyType.Assigned);
            Map(o => o.cdEmpresa).Column("CD_EMPRESA");
            Map(o => o.cdFilial).Column("CD_FILIAL").Key(KeyType.Assigned);
            Map(o => o.cdFormulario).Column("CD_FORMULARIO").Key(KeyType.Assigned);
            Map(o => o.dsCampoOrdenar).Column("DS_CAMPO_ORDENAR");
            Map(o => o.nrDiasAlterarDados).Column("NR_DIAS_ALTERAR_DADOS");
            Map(o => o.xAcesso).Column("X_ACESSO");
            Map(o => o.xAlterar).Column("X_ALTERAR");
            Map(o => o.xExcluir).Column("X_EXCLUIR");
            // Property and column names differ here, xHabilitaCampos against X_HABILITAR_CAMPOS,
            // so renaming either side must update this line.
            Map(o => o.xHabilitaCampos).Column("X_HABILITAR_CAMPOS");
            Map(o => o.xIncluir).Column("X_INCLUIR");
            Map(o => o.xMetodo).Column("X_METODO");
            Map(o => o.xOcultaPesquisa).Column("X_OCULTA_PESQUISA");
            Map(o => o.xVisualizar).Column("X_VISUALIZAR");
        }
    }
}
