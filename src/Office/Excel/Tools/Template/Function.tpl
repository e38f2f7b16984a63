
        [ExcelFunction(Category = "{$Category}", Description = @"{$Description}")]
        public static object {$FunctionNameAndParameters}
        {
            return {$FunctionScript};
        }
