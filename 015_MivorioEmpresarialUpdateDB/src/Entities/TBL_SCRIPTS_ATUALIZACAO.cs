using System;

namespace Mivorio.Empresarial.UpdateDB.Entities
{
    /// <summary>
    /// One update script row as plain settable properties, with no validation or defaults.
    /// DT_EXECUCAO, DS_MENSAGEM_ERRO, CD_ID_SCRIPT_ORIGINAL and CD_USUARIO_CORRECAO may be null, so
    /// the execution flag, date and error message are set independently of each other. A null
    /// CD_ID_SCRIPT_ORIGINAL means the row points to no original script.
    /// </summary>
    public class TBL_SCRIPTS_ATUALIZACAO
    {
        /// <summary>
        /// Identificador único do script no banco de dados.
        /// </summary>
        public int CD_ID { get; set; }

        /// <summary>
        /// SQL completo a ser executado.
        /// </summary>
        public string DS_SCRIPT { get; set; }
        
        /// <summary>
        /// Versão lógica do script.
        /// </summary>
        public string DS_VERSAO { get; set; }
        
        /// <summary>
        /// Indica se o script já foi executado.
        /// </summary>
        public bool X_EXECUTADO { get; set; }
        
        /// <summary>
        /// Data em que o script foi executado no banco.
        /// </summary>
        public DateTime? DT_EXECUCAO { get; set; }
        
        /// <summary>
        /// Mensagem de erro caso ocorra falha.
        /// </summary>
        public string DS_MENSAGEM_ERRO { get; set; }
        
        /// <summary>
        /// Hash do conteúdo do script.
        /// </summary>
        public string DS_HASH { get; set; }
        
        /// <summary>
        /// Referência ao script original.
        /// </summary>
        public long? CD_ID_SCRIPT_ORIGINAL { get; set; }
        
        /// <summary>
        /// Usuário responsável pela correção do script.
        /// </summary>
        public int? CD_USUARIO_CORRECAO { get; set; }
    }
}
